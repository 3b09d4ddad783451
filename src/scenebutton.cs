/*
 * Drives the menu bar. Children 0 to 5 are scene buttons mapped by convertSceneId, and child 6 is
 * a cover that blocks input while the bar moves or a scene change starts. init works out the shown
 * height once, places the bar, sets the mail icon and refreshes which buttons can be pressed. move
 * slides the bar between POS_IN and POS_OUT, and onMoveEnd hides the cover after a slide in.
 */
using UnityEngine;
using UnityEngine.UI;

public class scenebutton : MonoBehaviour {
	private const float POS_OUT = -960;
	/// <summary>
	/// Starting equal to POS_OUT marks it as not yet computed; because it is static, the value init
	/// works out is computed once and shared.
	/// </summary>
	private static float POS_IN = -960;
	private int _movedir;
	public Sprite[] _recordicon;
	private bool _disableButton;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	private sceneid convertSceneId(int buttonno)
	{
		sceneid id = sceneid.invalid;
		switch(buttonno){
		case 0:
			id = sceneid.title;
			break;
		case 1:
			id = sceneid.taro;
			break;
		case 2:
			id = sceneid.bookkeeping;
			break;
		case 3:
			id = sceneid.shop;
			break;
		case 4:
			id = sceneid.lithograph;
			break;
		case 5:
			id = sceneid.help;
			break;
		}
		return id;
	}

	public void init()
	{
		if(POS_IN == POS_OUT){
			POS_IN = -720 + 16;  //メニューframe下から16pxに表示させたい

			// A dpi-based factor turns 50 units into pixels, which are then rescaled to a layout
			// 1440 high. At dpi 300 on a screen 1920 high: factor 2.0, 100 px, and 100/1920 of
			// 1440 is 75, so POS_IN becomes -704 + 75 = -629. An unknown dpi of 0 keeps 0.75, and
			// the editors force 1.5.
			float dpi = Screen.dpi;
			float dpiFactor = 0.75f;
			if(dpi > 480){
				dpiFactor = 4.0f;
			}else if(dpi > 320){
				dpiFactor = 3.0f;
			}else if(dpi > 240){
				dpiFactor = 2.0f;
			}else if(dpi > 160){
				dpiFactor = 1.5f;
			}else if(dpi > 120){
				dpiFactor = 1.0f;
			}
			if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor){
				dpiFactor = 1.5f;
			}

			int px = (int)(50 * dpiFactor);
			float dppx = (float)px / Screen.currentResolution.height;
			px = (int)(1440 * dppx);
			POS_IN += px;
		}

		// The bar starts hidden on the first title visit and shown everywhere else.
		float posy = (scenemanager.getSceneId(scenetype.current) == sceneid.title && scenemanager.m_firstTitle)? POS_OUT: POS_IN;

		Debug.Log("Screen.currentResolution=" + Screen.currentResolution.width + "," + Screen.currentResolution.height);

		transform.position = Vector3.zero;
		transform.localPosition = new Vector3(0,posy,0);
		transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			
		transform.GetChild(6).gameObject.SetActive(false);

		if(scenemanager.readrecord() != null){
			setRecordIcon(scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.mailmark));
		}

		updateButton();
	}

	public void onSceneButton(int id)
	{
		sceneid next = convertSceneId(id);
		// Presses are ignored during a scene change, for unmapped indexes and for the current
		// scene.
		if(scenemanager.isChangeSceneComplete() && next != sceneid.invalid && scenemanager.getSceneId(scenetype.current) != next){
			//現在の画面とボタンで変更した時だけ
			block(true);

			if(next == sceneid.game && scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.firstplay) == false){
				//初プレイ時のみ直接登校せず演出を挿入
				next = sceneid.firstplay;
			}
			soundmanager.systemsePlay(systemseid.ok,soundchannelid.oneshot);

			if(next == sceneid.game){
				//登校時は音楽を自然でとめないように画面が消えてから止める
				soundmanager.bgmStop(0.5f);
			}

			scenemanager.changeScene(next,0.5f);
		}
	}

	public void onMoveEnd()
	{
		if(_movedir > 0){
			transform.GetChild(6).gameObject.SetActive(false);
		}
		_movedir = 0;
	}

	public void updateButton()
	{
		sceneid id = scenemanager.getSceneId(scenetype.current);
		for(int i=0;i<6;i++){
			sceneid sid = convertSceneId(i);
			Button btn = transform.GetChild(i).gameObject.GetComponent<Button>();
			// The current scene's button cannot be pressed.
			btn.interactable = !(sid == id);

			if(sid == sceneid.taro && scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.stageclear) == false){
				//ゲームは投資預金をクリアしないと押せない
				btn.interactable = false;
			}
		}
	}

	public void move(bool sw)
	{
		float posy = (sw)? POS_IN: POS_OUT;
		_movedir = (sw)? 1: -1;

		// Stopping first lets a new slide replace one that is still running.
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject,iTween.Hash(
			"y",posy,
			"islocal",true,
			"time",0.5f,
			"oncomplete","onMoveEnd"));

		transform.GetChild(6).gameObject.SetActive(true);
	}

	public void block(bool sw)
	{
		if(gameObject.activeSelf){
			transform.GetChild(6).gameObject.SetActive(sw);
		}
	}

	public void disable(bool sw)
	{
		// The flag makes repeat calls do nothing; re-enabling follows updateButton, the stageclear
		// lock included.
		if(sw == true && _disableButton == false){
			for(int i=0;i<6;i++){
				Button btn = transform.GetChild(i).gameObject.GetComponent<Button>();
				btn.interactable = false;
			}

			_disableButton = true;
		}else if(sw == false && _disableButton == true){
			updateButton();

			_disableButton = false;
		}
	}

	public void setRecordIcon(bool sw)
	{
		// Sprite 1 is shown when the mail flag is set, and sprite 0 otherwise.
		transform.GetChild(2).GetComponent<Image>().sprite = _recordicon[(sw)? 1: 0];
	}
}
