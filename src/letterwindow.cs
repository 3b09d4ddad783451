/*
 * Displays a letter's text in a popup through static references set in Start, so disp can be
 * called without an instance. Start hides the popup's parent, and the close button hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class letterwindow : MonoBehaviour
{
	static GameObject _body = null;
	static Text _text;	// テキスト

	// Use this for initialization
	void Start ()
	{
		_body = gameObject;
		_text = transform.GetChild (0).GetComponent<Text> ();
		_body.transform.parent.gameObject.SetActive (false);

		// This replaces the first-child lookup above with the child named lettertext.
		_text = transform.FindChild ("lettertext").gameObject.GetComponent<Text> ();	
		transform.FindChild ("closebutton").gameObject.GetComponent<commonbutton> ().onClickButton = onClose;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void onClose ()
	{
		transform.parent.gameObject.SetActive (false);
	}

	//-------------------------------------------------------------
	// 説明：手紙を見る
	// 引数：msgtext → テキスト
	//-------------------------------------------------------------
	public static void disp (string msgtext)
	{
		if (msgtext == null) {
			return;
		}
		//表示
		_body.transform.parent.gameObject.SetActive (true);
		_text.text = msgtext;
	}
}
