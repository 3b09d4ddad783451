/*
 * Sets up one letter icon from a parameter struct sent to init. It tints the icon by index group,
 * passes the number sprites and value to its num child, and swaps open and closed sprites as the
 * status changes. Each status change is also written to the saved letter record at the icon's
 * index.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

public class letterobj : MonoBehaviour
{
	public Sprite open_pat;//「開」の画像

	public Sprite close_pat;//「閉」の画像

	setupparam _param;//調整用パラメータ

	Image _image;

	//説明：設定用パラメータ
	public struct setupparam
	{
		public UnityEngine.Sprite[] numbersprites;// 番号の画像
		public int idx;// 順番
		public int letterno;// 手紙番号
		public letterstatusid status;// 場所
	};

	public Color[] color = new Color[8];

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A received letter keeps copying scene_letter.m_rotate every frame.
		if (_param.status == letterstatusid.receive) {
			_image.transform.eulerAngles = scene_letter.m_rotate;
		}
	}

	void init (setupparam param)
	{
		_param = param;// パラメータを記憶
		// Every 20 indices share one tint, so idx 45 gives n = 2, and the 8-entry color array
		// covers idx 0 to 159.
		int n = _param.idx / 20;
		
		// 初期設定
		transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
		transform.localScale = new Vector3 (0.8f, 0.8f, 1.0f);
		// 最前列に
		transform.SetAsLastSibling ();
		foreach (Transform trans in transform) {
			switch (trans.name) {
			case "img":
				_image = trans.gameObject.GetComponent<Image> ();
				_image.color = color [n];
				break;
			case "num":
				trans.gameObject.SendMessage ("init", _param.numbersprites);
				trans.gameObject.SendMessage ("setValue", _param.letterno);
				break;
			}
		}
		// This call has to come after the loop, because changeState uses the _image found under
		// the child named img.
		changeState (param.status);

		Button btn = GetComponent<Button> ();
		btn.onClick.AddListener (() => {
			onClick ();
		});
	}

	public void changeState (letterstatusid state)
	{
		_param.status = state;
		_image.transform.eulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
		// レコードに記録
		scenemanager.writerecord ().m_letter.set (_param.idx, state);
		if (state == letterstatusid.readyet) {
			_image.sprite = open_pat;
		} else {
			_image.sprite = close_pat;
		}
	}

	//-------------------------------------------------------------
	// 説明：クリック時の動作
	//-------------------------------------------------------------
	void onClick ()
	{
		changeState (letterstatusid.readyet);
		scene_letter.onLetterClick (_param.idx);
		soundmanager.systemsePlay (systemseid.ok, soundchannelid.oneshot);// 効果音
	}
}
