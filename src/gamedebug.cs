/*
 * Wires a debug panel's two buttons to send toggle messages to the object named game, and exposes
 * a static setter for the panel's debug text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class gamedebug : MonoBehaviour {

GameObject gamemanagerobj;

/// <summary>
/// Static, so setDebugText writes to whichever instance's label Start assigned last.
/// </summary>
static Text _text = null;

	// Use this for initialization
	void Start () {
		gamemanagerobj = GameObject.Find("game");

		_text = this.transform.FindChild("debugtext").GetComponent<Text>();
		Button btn = this.transform.FindChild("collision").GetComponent<Button>();
		btn.onClick.AddListener(() =>
		{
			gamemanagerobj.SendMessage("OnToggleDebugCollision");
		});

		btn = this.transform.FindChild("skip").GetComponent<Button>();
		btn.onClick.AddListener(() =>
		{
			gamemanagerobj.SendMessage("onToggleDebugSpeed");
		});
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Calls made before any Start has run are dropped.
	/// </summary>
	public static void setDebugText(string text) {
		if (_text != null) {
			_text.text = text;
		}
	}
}
