/*
 * Shows a character's talk window or speech balloon and steps it through a small state machine
 * held in _seq. create instantiates the prefab and sets character, side and text; Start finds the
 * window (child 1) and its text (child 0 of that) and builds the layout for the chosen windowtype.
 * move(true) is only accepted from idleout: the talk window slides with iTween and the balloon
 * scales through messagewindowbase, and both end in onMoveinEnd, which starts the text fade. The
 * text reports back through onTextFadeEnd, which sets idlein. move(false) is only accepted from
 * idlein and ends in onMoveoutEnd, back at idleout.
 */
using UnityEngine;

public class messagewindow : MonoBehaviour {
	public enum windowside{
		left = -1,
		right = 1,
	};
	//--------------------------------------
	public enum windowtypeid{
		talk,
		fukidashi
	}
	//--------------------------------------
	public enum seq{
		idleout,
		idlein,
		movein,
		textin,
		textout,
		moveout,
		
	};
	private const float WINDOWMOVETIME = 0.5f;
	public characterid m_charid;
	public windowside m_side;
	public string m_text;
	public windowtypeid windowtype;
	private float _textfadetime;
	private float _startx;
	private Transform _texttrs;
	private Transform _windowtrs;
	/// <summary>
	/// Starts at idleout, the enum's zero value, so the first move(true) is accepted.
	/// </summary>
	private seq	_seq;
	private float _autoclosetime;
	
	void  Start (){
		_windowtrs = transform.GetChild(1);
		_texttrs = _windowtrs.GetChild(0);
		setup();
		_texttrs.gameObject.SendMessage("setWindowroot",gameObject);
	}
	
	void  Update (){
		switch(_seq){
		case seq.idleout:
			break;
		case seq.idlein:
			// The auto-close countdown only runs once the text is fully shown; a time set earlier
			// waits until then.
			if(_autoclosetime > 0){
				_autoclosetime -= Time.deltaTime;
				if(_autoclosetime <= 0){
					_autoclosetime = 0;
					move(false);
				}

			}
			break;
		case seq.movein:
			break;
		case seq.textin:
			break;
		case seq.textout:
			break;
		case seq.moveout:
			break;
		default:
			break;
		}
	}

	public void setup()
	{
		switch(windowtype){
		case windowtypeid.talk:
			setupTalk();
			break;
		case windowtypeid.fukidashi:
			setupFukidashi();
			break;
		}
	}

	public void setupTalk()
	{
		_startx = transform.localPosition.x;

		// Assumes child 0 is the face icon, child 1 the text window and child 2 the name plate.
		for(int i=0;i<3;i++){
			Transform child = transform.GetChild(i);
			switch(i){
			case 0:
				//アイコン
				child.gameObject.SetActive(true);
				// Character id 3, for example, loads charface03.
				string path = string.Format("Sprites/ui/charface/charface{0:d2}",(int)m_charid);
				Sprite asset = Resources.Load<Sprite>(path);
				child.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = asset;
				Vector3 pos = child.localPosition;
				// On the left side the icon moves 200 outward and is mirrored, while the name
				// plate moves 120 the other way.
				pos.x += (m_side == windowside.left)? -200: 200;
				child.localPosition = pos;
				//WindowFace角度
				child.localScale = new Vector3((m_side == windowside.left)? -1.0f: 1.0f,1.0f,1.0f);

				break;
			case 1:
				//テキストウインドウ
				_texttrs.gameObject.SendMessage("setWindowroot",gameObject);
				_texttrs.gameObject.SendMessage("setText",m_text);
				break;
			case 2:
				//名前ウインドウ
				child.gameObject.SetActive(true);
				pos = child.localPosition;
				pos.x += (m_side == windowside.left)? 120 : - 120;
				child.localPosition = pos;
				child.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Text>().text = m_charid.name();
				break;
			}
		}
	}

	public void setupFukidashi()
	{
		Transform fukidashi = transform.GetChild(1);
		RectTransform rect = fukidashi.gameObject.GetComponent<RectTransform>();
		Vector2 pivot = rect.pivot;
		Vector2 pos = rect.anchoredPosition;
		if(m_side == windowside.left){
			pivot.x = 0.0f;
			// Moving the pivot to the outer edge while shifting the position by half the width
			// keeps the balloon in place, but makes later scaling grow from that edge.
			pos.x -= (rect.rect.width / 2);
		}else{
			pivot.x = 1.0f;
			pos.x += (rect.rect.width / 2);
		}
		rect.pivot = pivot;
		rect.anchoredPosition = pos;

		// Hidden at zero scale until fukidashiMove scales it up.
		fukidashi.localScale = new Vector3(0.0f,0.0f,1.0f);
	}

	public void  onMoveinEnd() {
		_seq = seq.textin;
		_texttrs.gameObject.SendMessage("fade",true);
	}

	public void  onMoveoutEnd() {
		_seq = seq.idleout;
	}

	public void onTextFadeEnd(bool sw)
	{
		_seq = seq.idlein;
	}

	public void  move(bool sw) {
		switch(windowtype){
		case windowtypeid.talk:
			// Calls in any other state, including during a move, are dropped.
			if(sw == false && _seq == seq.idlein){
				object[] aargs = {
					"x",_startx,
					"islocal",true,
					"time",WINDOWMOVETIME,
					"oncomplete","onMoveoutEnd",
				};
				iTween.MoveTo(gameObject, iTween.Hash(aargs));
				_seq = seq.moveout;
			}else if(sw == true && _seq == seq.idleout){
				// Slides to 140 either side of the centre; the slide out returns to _startx, which
				// setupTalk captured.
				float px = (m_side == windowside.left)? -140:140;
				object[] aargs = {
					"x",px,
					"islocal",true,
					"time",WINDOWMOVETIME,
					"oncomplete","onMoveinEnd",
				};
				iTween.MoveTo(gameObject, iTween.Hash(aargs));
				_seq = seq.movein;

				// Collapses the text so that the fade in after the move starts from nothing.
				_texttrs.gameObject.SendMessage("reset");
			}
			break;
		case windowtypeid.fukidashi:
			GameObject obj = _windowtrs.gameObject;
			if(sw == false && _seq == seq.idlein){
				obj.SendMessage("fukidashiMove",sw);
				_seq = seq.moveout;
			}else if(sw == true && _seq == seq.idleout){
				obj.SendMessage("fukidashiMove",sw);
				_seq = seq.movein;

				_texttrs.gameObject.SendMessage("reset");
			}
			break;
		}
	}

	/// <summary>
	/// The text is set even when the window is not in idleout and therefore does not move.
	/// </summary>
	public void  appear(string str) {
		move(true);
		_texttrs.gameObject.SendMessage("setText",str);
	}

	public void autoclose(float time)
	{
		_autoclosetime = time;
	}

	public void onMoveButton()
	{
		if(_seq == seq.idlein){
			move(false);
		}else if(_seq == seq.idleout){
			move(true);
		}
	}

	public bool isOut()
	{
		return (_seq == seq.idleout);
	}

	public static void create(
		characterid charid, 
		windowside side = windowside.left,
		string inittext = ""
	)
	{
		Vector3 pos;
		// Each side starts on its own side of the centre, as the slide in does.
		if(side == windowside.right){
			pos = new Vector3(100,200,0);
		}else{
			pos = new Vector3(-100,200,0);
		}
		GameObject obj = Instantiate(Resources.Load("Prefabs/game/ui/talkwindow"),pos,Quaternion.identity) as GameObject;
		obj.transform.SetParent(gamemanager.m_uiroot);
		messagewindow window = obj.GetComponent<messagewindow>();
		window.m_charid = charid;
		window.m_side = side;
		window.m_text = inittext;
		// Start runs setup with these values once the window's parts are found.
	}
}
