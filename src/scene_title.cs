/*
 * Runs the title screen as a per-frame state machine over titleseq. Start hides the bonus dialog,
 * tap prompt and character select UI, resets the game and starts the music. Update then goes from
 * init to fadein. On the first title visit it may grant a login bonus of mana and show a dialog
 * before waiting for a tap. On later visits it puts the start button in place at once and goes to
 * selection. When the kanikama character has been released but not yet enabled, a notice dialog is
 * shown before continuing. The selection state has no case in Update, so the machine rests there
 * while UI callbacks such as selectCharacter act.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class scene_title : MonoBehaviour
{
	/// <summary>
	/// Granted when a saved next-login time exists and has passed.
	/// </summary>
	private const int START_BONUSMANA = 100;
	/// <summary>
	/// Granted instead when nextlogintime is still 0, meaning it has never been set.
	/// </summary>
	private const int FIRST_BONUSMANA = 3000;

	private enum titleseq
	{
		init,
		fadein,
		infomation,
		tapwait,
		select,
		bonus,
		bonuswait,
		kanikama,
		kanikamawait,
	};

	private titleseq _seq;
	private GameObject _charaselect;
	public Sprite[] bgimage;
	private Image _image;
	
	Transform _charmodel;
	
	float _tmptimer;
	
	GameObject _dialog;
	GameObject _tapscreenobj;
	
	int _bonusvalue;
	Vector3 _orgpos;
	
	// Use this for initialization
	void Start ()
	{
		scenemanager.sceneSet(sceneid.title,true);
		scenemanager.SetFadeSpeed(0.5F);
		
		_seq = titleseq.init;
		_charaselect = GameObject.Find("charselect");
		_charaselect.SetActive(false);
		_image = GameObject.Find("titlebg").GetComponent<Image>();
		_charmodel = GameObject.Find("3d").transform;
		
		scenemanager.setInitFlag(1<<(int)titleinit.scene);

		_dialog = GameObject.Find("bonusdialog");
		_dialog.SetActive(false);
		_tapscreenobj = GameObject.Find("tapscreen");
		_tapscreenobj.SetActive(false);
		
		gamemanager.gameReset();
		soundmanager.bgmPlay(bgmid.bgm01);
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(_seq) {
			case titleseq.init:
				// The title init bit set in Start is checked here; the character models' animation
				// is applied only once the record can be read.
				if(scenemanager.checkInitFlags(1<<(int)titleinit.scene)) {
					if(scenemanager.readrecord() != null) {
						selectModelAnim(scenemanager.readrecord().m_gamesetting.characterid);
						scenemanager.unsetInitFlag((int)titleinit.scene);
					}

					// Releases kanikama once the best floor reached is 34 or higher, if it is not
					// released already.
					if(!scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.releasekanikama)
						&& scenemanager.readrecord().m_bookkeeping.getValue((int)bookkeepingid.maxfloor)>=34) {
						scenemanager.writerecord().m_gamesetting.flag.set(settingflag.flagval.releasekanikama);
					}
				}
                
				if(scenemanager.isInitComplete()) {
					// Background sprite 1 is used when kanikama is enabled, and 0 otherwise.
					_image.sprite = bgimage[scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.enablekanikama)?1:0];
				}

				// Init always moves on to fadein after one frame, whether or not the init flags
				// were complete.
				_seq = titleseq.fadein;
				break;

			case titleseq.fadein:
				if(!scenemanager.isFading()) {
					if(scenemanager.m_firstTitle) {
						
						DateTime nowtime = DateTime.Now;
						// nextlogintime is stored with DateTime.ToBinary. A stored 0 converts to
						// the earliest DateTime, which is never later than now, so a first launch
						// always gets the bonus.
						DateTime resulttime = DateTime.FromBinary(scenemanager.readrecord().m_gamesetting.nextlogintime);
						
						if(resulttime.CompareTo(nowtime) <= 0) {
							// The next bonus is due 3 hours from now; for example, a bonus taken
							// at 12:00 makes 15:00 the earliest next one.
							nowtime = DateTime.Now.AddHours(3);
							if(scenemanager.readrecord().m_gamesetting.nextlogintime == 0) {
								_bonusvalue = FIRST_BONUSMANA;
							} else {
								_bonusvalue = START_BONUSMANA;
							}
							scenemanager.writerecord().m_stockitem.addValue(stockitemid.mana,_bonusvalue);
							scenemanager.writerecord().m_gamesetting.nextlogintime = nowtime.ToBinary();

							_seq = titleseq.bonus;
						}
						else
						{
							_tapscreenobj.SetActive(true);
							// Goes to the kanikama notice if kanikama is released but not yet
							// enabled, and to the tap wait otherwise.
							_seq = scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.releasekanikama) && 
								   !scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.enablekanikama) ?
								    	titleseq.kanikama : titleseq.tapwait;
						}
					} else {
						// On a later title visit the start button jumps straight to its place
						// instead of tweening in.
						GameObject.Find("startbutton").gameObject.SendMessage("homepos");
						
						if(scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.enablekanikama)) {
							startCharSelect();
						}
						_seq = scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.releasekanikama) && 
							   !scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.enablekanikama) ?
								titleseq.kanikama : titleseq.select;
					}
				}
				break;

			case titleseq.tapwait:
				if(Input.GetMouseButtonDown(0)) {
					soundmanager.systemsePlay(systemseid.decide, soundchannelid.oneshot);
					// With the firstplay flag set, the tap slides the start button in and opens
					// selection; without it, the scene changes to the firstplay scene.
					if(scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.firstplay)) {
						scenemanager.m_firstTitle = false;
						GameObject.Find("tapscreen").gameObject.SendMessage("setOut");
						GameObject.Find("startbutton").gameObject.SendMessage("move");
						scenemanager.moveSceneButton(true);
						
						if(scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.enablekanikama)) {
							startCharSelect();
						}
						_seq = titleseq.select;
					} else {
						scenemanager.changeScene(sceneid.firstplay, 1.0F);
						scenemanager.m_firstTitle = false;
					}
				}
				break;

			case titleseq.bonus:
				_dialog.SetActive(true);
				_seq = titleseq.bonuswait;
				// The dialog text shows the amount just granted and the smaller amount given at
				// later launches.
				string tstr = "ボーナス" + _bonusvalue + "マナゲット！！\n次は約3時間後以降にゲーム起動で" + START_BONUSMANA + "マナ！";
				_dialog.transform.FindChild("contents").GetChild(0).GetComponent<Text>().text = tstr;
				// The bonus dialog closes on a tap or after 10 seconds, whichever comes first.
				_tmptimer = 10.0F;
				break;

			case titleseq.bonuswait:
				_tmptimer -= Time.deltaTime;
				if(Input.GetMouseButtonDown(0) || _tmptimer <= 0) {
					_dialog.SetActive(false);


					if(scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.releasekanikama) && 
					   !scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.enablekanikama)) {
						_seq = titleseq.kanikama;
					}else {
						_tapscreenobj.SetActive(true);
						_seq = titleseq.tapwait;
					}
				}
				break;

			case titleseq.kanikama:
				_dialog.SetActive(true);
				_dialog.transform.FindChild("contents").GetChild(0).GetComponent<Text>().text = "勇者かにかまが使えるようになりました！";
				_seq = titleseq.kanikamawait;

				// 勇者を消す前に、選択画面に戻った時の位置を最初の位置にしておく
				var chara = _charmodel.GetChild(1).gameObject;
				// The kanikama model's position is saved so kanikamawait can restore it. For the
				// climbing animation the model is moved to x 0, y 0.5, keeping its z.
				_orgpos = chara.transform.position;
				chara.transform.position = new Vector3(0, 0.5F, _orgpos.z);

				chara.SendMessage("playAnim2", playerstate.moveup);
				// Setting enablekanikama here keeps the kanikama state from being entered again on
				// later passes.
				scenemanager.writerecord().m_gamesetting.flag.set(settingflag.flagval.enablekanikama);

				_tmptimer = 5.0F;
				break;

			case titleseq.kanikamawait:
				_tmptimer -= Time.deltaTime;
				// Only a tap closes this dialog.
				if(Input.GetMouseButtonDown(0)) {
					_dialog.SetActive(false);

					_tapscreenobj.SetActive(true);
					// 勇者を復活させる
					chara = _charmodel.GetChild(1).gameObject;
					chara.transform.position = _orgpos;
					selectModelAnim(scenemanager.readrecord().m_gamesetting.characterid);
					// Switches to the background used when kanikama is enabled.
					_image.sprite = bgimage[1];

					// If this is not the first title visit, selection starts at once; on the first
					// visit, the screen waits for a tap.
					if(!scenemanager.m_firstTitle) {
						startCharSelect();
						_seq = titleseq.select;
					} else {
						_seq = titleseq.tapwait;
					}
				}
				break;
		}
	}

	private void startCharSelect()
	{
		_image.color = new Color(0.6F,0.6F,0.6F,1);
		// Dims the background to 60 percent, then tweens a value from 4.0 to 0.8 over 0.5 s.
		// onMoveChar receives each step and onMoveEnd runs at the end.
		iTween.ValueTo(this.gameObject,iTween.Hash("from", 4.0F, "to", 0.8F, "time", 0.5F,"onupdate","onMoveChar","oncomplete","onMoveEnd"));
	}

	/// <summary>
	/// Places child 0 at x = -value and child 1 at x = +value. A value of 4 gives -4 and 4, and the
	/// final 0.8 gives -0.8 and 0.8, so the two models close in symmetrically.
	/// </summary>
	public void onMoveChar(float value)
	{
		Transform model = _charmodel.GetChild(0);
		Vector3 pos = model.position;
		pos.x = -value;
		model.position = pos;
		
		model = _charmodel.GetChild(1);
		pos = model.position;
		pos.x = value;
		model.position = pos;
	}

	/// <summary>
	/// The selection UI appears only after the models have finished moving.
	/// </summary>
	public void onMoveEnd()
	{
		_charaselect.SetActive(true);
	}

	/// <summary>
	/// Choosing the character already selected does nothing, so no sound plays and no animation
	/// restarts.
	/// </summary>
	public void selectCharacter(int no)
	{
		if(scenemanager.readrecord().m_gamesetting.characterid != no)
		{
			scenemanager.writerecord().m_gamesetting.characterid = no;
			
			soundmanager.systemsePlay(systemseid.ok,soundchannelid.oneshot);
			selectModelAnim(no);
		}
	}

	public void selectModelAnim(int no)
	{
		var chara = _charmodel.GetChild(0).gameObject;
		// The selected model climbs and the other waits. Child 0 is sailor, child 1 is kanikama.
		chara.SendMessage("playAnim2", no == (int)playerid.sailor ? playerstate.moveup : playerstate.wait);
		chara = _charmodel.GetChild(1).gameObject;
		chara.SendMessage("playAnim2", no == (int)playerid.kanikama ? playerstate.moveup : playerstate.wait);
	}
}
