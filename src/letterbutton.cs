using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class letterbutton : MonoBehaviour
{
	int _no;//手紙番号

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Each call adds another listener, so calling set twice runs onClick twice per tap.
	/// </summary>
	public void set (int no)
	{
		_no = no;

		Button btn = GetComponent<Button> ();
		btn.onClick.AddListener (() => {
			onClick ();
		});
	}

	void onClick ()
	{
		//説明：自分を親に伝える
		transform.parent.gameObject.SendMessage ("changeState", letterstatusid.readyet);
		//説明：手紙クリック時の処理
		scene_letter.onLetterClick (_no);
	}
}
