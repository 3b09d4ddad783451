/*
 * Runs a paged help screen. Start loads one sprite per entry of the built-in text array, wires the
 * left and right buttons to changePage, and shows page 0. setPage hides the left button on the
 * first page and the right button on the last, marks the last page as seen, and sends the page
 * text to welreno and the sprite to the image. Update sends the current text again once welreno
 * reports ready.
 */
using UnityEngine;
using UnityEngine.UI;

//-------------------------------------------------------------
// 説明：遊び方ページ
//-------------------------------------------------------------
public class tutorial : MonoBehaviour
{
	Sprite[] imagesprites;	// 画像
	int _pagemax;	// 最大ページ
	int _currentpage;	// 表示
	Image _image;	// 表示用のイメージ
	GameObject _welreno;	// カワンチョ
	Button[] _pagebutton;	// ページめくりボタン
	welreno _kawazuscript;	// カワンチョスクリプト

	bool _kawazuready;	// カワンチョが起きたかフラグ

	public bool m_isSeenLastPage;	// 最後のページを読んだかフラグ

	private string[] _text = {
		"樹の上を目指すのじゃ", 
		"３５層クリア後にTOPに\n戻るとキャラ開放じゃ", 
		"枝や穴を避けるのじゃ", 
		"ジャンプで穴や雷を飛び越せるぞい", 
		"飛んでいる敵の下をくぐれるぞい", 
		"ミスを防いでくれるぞい", 
		"どこまで伸ばせるかのう？", 
		"タローと共に樹を成長させるのじゃ", 
		"所持数は蛙店のアイコン\nタップで確認できるぞい", 
		"店でお助けアイテムを買うこともできるぞい"
	};

	// Use this for initialization
	void Start ()
	{
		imagesprites = new Sprite[_text.Length];
		for (int i = 0; i < _text.Length; i++) {
			// Sprite files are numbered from 1, so page 0 loads Help_img_1; if a file is not
			// found, Resources.Load leaves that entry null.
			imagesprites [i] = Resources.Load<Sprite> ("Sprites/help/Tutorial/Help_img_" + (i + 1).ToString ());
		}
		_pagemax = _text.Length;

		// 説明画像
		_image = transform.FindChild ("Help_img").GetComponent<Image> ();

		_currentpage = 0;

		// カワンチョ
		_kawazuscript = transform.FindChild ("welreno").GetComponent<welreno> ();
		_pagebutton = new Button[2];
		_pagebutton [0] = transform.FindChild ("Seki_tap_L").GetComponent<Button> ();
		_pagebutton [1] = transform.FindChild ("Seki_tap_R").GetComponent<Button> ();
		//左
		_pagebutton [0].onClick.AddListener (() => {
			changePage (-1);
		});
		//右
		_pagebutton [1].onClick.AddListener (() => {
			changePage (1);
		});
		// 起動
		setPage (0);

		// This is cleared after setPage(0) so that Update sends the first page's text once welreno
		// is ready, even though setPage already sent it.
		_kawazuready = false;
		// 最後のページを読んだかフラグ
		m_isSeenLastPage = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The mascot may not be ready in Start, so the current page's text is sent once it wakes;
		// the flag keeps it from repeating.
		if (!_kawazuready && _kawazuscript.isReady ()) {
			_kawazuscript.message (_text [_currentpage]);
			_kawazuready = true;
		}
	}

	void OnDestroy ()
	{
		imagesprites = null;
	}

	//-------------------------------------------------------------
	// 説明：指定ページを設定
	//-------------------------------------------------------------
	void setPage (int page)
	{
		//ボタン非表示設定
		if (page == 0) {
			if (_pagebutton [0].gameObject.activeSelf) {
				_pagebutton [0].gameObject.SetActive (false);
			}
		} else {
			if (!_pagebutton [0].gameObject.activeSelf) {
				_pagebutton [0].gameObject.SetActive (true);
			}
		}
		if (page == _pagemax - 1) {
			if (_pagebutton [1].gameObject.activeSelf) {
				_pagebutton [1].gameObject.SetActive (false);
			}
			m_isSeenLastPage = true;
		} else {
			if (!_pagebutton [1].gameObject.activeSelf) {
				_pagebutton [1].gameObject.SetActive (true);
			}
		}
		_currentpage = page;
		_kawazuscript.message (_text [page]);
		_image.sprite = imagesprites [page];
	}

	//-------------------------------------------------------------
	// 説明：捲る
	// 引数：1 → 次、-1 → 戻る
	//-------------------------------------------------------------
	public void changePage (int dir)
	{
		// There is no bounds check here, because the button hidden at each end keeps the page
		// within 0 to _pagemax - 1.
		setPage (_currentpage + dir);
		// 効果音
		soundmanager.systemsePlay (systemseid.ok, soundchannelid.oneshot);
	}

	//-------------------------------------------------------------
	// 説明：用意しているページ数を指定
	//-------------------------------------------------------------
	public void pageMax (int max)
	{
		// Start resets _pagemax to the text count, so a value set before Start is overwritten;
		// pages still index the text and sprite arrays, so a max above their length would index
		// past them.
		_pagemax = max;
	}
}
