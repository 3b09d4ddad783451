/*
 * Sizes the text area to its parent window less the margins and uses its vertical scale as a fade.
 * fade scales y to 1 or 0 and then reports onTextFadeEnd to the window root given by
 * setWindowroot.
 */
using UnityEngine;
using UnityEngine.UI;

public class messagewindowtext : MonoBehaviour {
	private const float TEXTFADETIME = 0.5f;

	public float margin_x = 26.0f;
	public float margin_y = 26.0f;
	private GameObject _windowroot;
	private Text _text;

	// Use this for initialization
	void Start () {
		reset();
		
		RectTransform windowrect = transform.parent.gameObject.GetComponent<RectTransform>();
		Vector2 size = windowrect.sizeDelta;
		RectTransform rect = this.GetComponent<RectTransform>();
		// A 400 by 200 window with margins of 26 gives a 348 by 148 text area.
		size.x -= margin_x*2;
		size.y -= margin_y*2;
		rect.sizeDelta = size;

		rect.anchoredPosition = new Vector2(0.0f,-margin_y);
	}
	
	// Update is called once per frame
	void Update () {
	}

	void fade(bool sw)
	{
		float scaley = 0.0f;
		string oncomp = string.Empty;
		if(sw == true){
			oncomp = "onFadeinEnd";
			scaley = 1.0f;
		}else{
			oncomp = "onFadeoutEnd";
			scaley = 0.0f;			
		}
		iTween.ScaleTo(gameObject,iTween.Hash(
			"y",scaley,
			"time",TEXTFADETIME,
			"oncomplete",oncomp));
	}

	void onFadeinEnd()
	{
		_windowroot.SendMessage("onTextFadeEnd",true);
	}

	void onFadeoutEnd()
	{
		_windowroot.SendMessage("onTextFadeEnd",false);
	}

	void setWindowroot(GameObject obj)
	{
		_windowroot = obj;
	}

	void setText(string text)
	{
		// Fetched on first use, since setText may arrive before this Start runs.
		if(_text == null){
			_text = gameObject.GetComponent<Text>();
		}
		_text.text = text;
	}

	void reset()
	{
		transform.localScale = new Vector3(1.0f,0.0f,1.0f);		
	}

}
