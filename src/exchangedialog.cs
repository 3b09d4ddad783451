/*
 * Shows or hides a confirmation dialog by toggling its parent object through a static reference
 * set in Start, so activate works only after Start has run, and the dialog starts hidden.
 */
using UnityEngine;

using UnityEngine.UI;

public class exchangedialog : MonoBehaviour
{
	public exchangedialog ()
	{
	}

	static GameObject _body = null;

	// Use this for initialization
	void Start ()
	{
		_body = gameObject;
		_body.transform.parent.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	//-------------------------------------------------------------
	// 説明：表示/非表示
	//-------------------------------------------------------------
	public static void activate (bool sw, int consumenum)
	{
		if (sw) {
			_body.transform.parent.gameObject.SetActive (true);
			// 交換できるアイテムの表示
			string stext = "金の卵" + (consumenum * 20).ToString () + 
				"個を石版の欠片" + consumenum.ToString () + "枚と\n交換することができます　　　\n交換しますか？";
			// The message scales with consumenum at 20 to 1, so consumenum 3 asks for 60 of the
			// first item in exchange for 3 of the second.
			_body.transform.FindChild ("Text").GetComponent<Text> ().text = stext;
		} else {
			if (_body.activeSelf) {
				_body.transform.parent.gameObject.SetActive (false);
			}
		}
	}
}
