/*
 * Keeps one persistent manager that owns the system canvas UI, the save data and scene
 * transitions. sceneSet must run first in each scene: its first call builds the static arrays and
 * the manager prefab, which survives scene loads, and every call records the current scene.
 * changeScene starts a fade out, and Update then runs updateFade and updateChangeScene. At full
 * black the transition runs the term callbacks, applies a pending purchase, saves if needed and
 * loads the next scene. It then waits for that scene's sceneSet and init flags before fading in.
 * Static helpers reach the instance handlers on the prefab object through SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/*
 * シーン遷移、フェード、ポーズ関係、ゲーム共通項目の管理
 * こいつ自体はなんもしないです…
 * いちいち管理クラス作るのがめんどくさいのでここにほとんどの機能を突っ込む
 * 
 * 
 */

public class scenemanager : MonoBehaviour {

	/// <summary>
	/// Default fade duration in seconds. updateFade divides elapsed time by this value, so 0.5
	/// completes a fade in half a second.
	/// </summary>
	private const float DEFAULTFADESPEED = 0.5f;

	public int _seq;

    public static bool m_firstTitle = true;

	//関数群初期登録等
	public delegate void execFunc();
	/// <summary>
	/// Slots in _func. max is the array length, not a slot.
	/// </summary>
	public enum funcid {
		start,update,term,back,
		max,
	};
	/// <summary>
	/// Multicast delegates indexed by funcid. setExecFunc adds with +=, so each registration stacks
	/// another handler. Only the term slot is invoked here, through term().
	/// </summary>
	static execFunc[] _func;

	/// <summary>
	/// Steps of a transition, advanced once per frame by updateChangeScene. none means idle, and
	/// changeScene only starts a transition from none.
	/// </summary>
	public enum scenechangeseq {
		none,
		fadeout,
		waitinit,
		waitload,
		fadein,
	}

	public static savedata m_savedata;	//プレイヤーデータ
	/// <summary>
	/// Created once, when sceneSet first builds the manager prefab.
	/// </summary>
	public static gametable m_gametable;	//各ゲームで共通利用するもの

	static GameObject _ads = null;

	/// <summary>
	/// Set at the end of Start, after the save data is loaded. soundmanager waits on it before it
	/// applies the saved volumes.
	/// </summary>
	public static bool m_standby;

	/// <summary>
	/// Set by writerecord and setBuyItem. It is cleared when the transition saves at full black; on
	/// quit it only triggers a save.
	/// </summary>
	static bool _needsave;	//セーブフラグ

	public static bool m_pause;	

	/// <summary>
	/// Shown at the black point of every transition and hidden once the new scene's init flags
	/// clear.
	/// </summary>
	static GameObject _loading = null;	//ロード画面

    /// <summary>
    /// When true, the next waitload step skips its fade in and clears the flag.
    /// </summary>
    public static bool m_skipopeningfade = false;

    static GameObject _tapeffect;

	/// <summary>
	/// Indexed by scenetype. The sceneid names are passed directly to LoadLevel, so each enum name
	/// must match a scene name.
	/// </summary>
	static sceneid[] _sceneid;	//シーンアセットファイル名

	/// <summary>
	/// The instantiated prefab. isActive tests it, and the SendMessage wrappers target it.
	/// </summary>
	static GameObject _body;

	static Image _fadeScreenImage;
	static GameObject _fadeScreenObj;
	static GameObject _frontblockerObj;

	/// <summary>
	/// Starts black, so the first scene's fadein can start. fadein only starts from black, and
	/// fadeout only starts from none.
	/// </summary>
	static fadestate _fadestate = fadestate.black;
	/// <summary>
	/// _currentFadeSpeed is the fade duration in seconds. _currentFadeProgress is the time elapsed
	/// in the current fade.
	/// </summary>
	static float _currentFadeSpeed = DEFAULTFADESPEED;
	static float _currentFadeProgress = 0;

	/// <summary>
	/// The canvasobject child that holds the fade screen, dialogs and scene button.
	/// </summary>
	static Transform _systemcanvas = null;

	/// <summary>
	/// Bit mask of the new scene's pending init steps. The transition stays in waitload until it
	/// reaches 0.
	/// </summary>
	static int _initflag = 0;

	static scenechangeseq _scenechangeseq = scenechangeseq.none;

	/// <summary>
	/// Found again by the name Main Camera on every sceneSet call.
	/// </summary>
	static Transform m_cameratrans;

	/// <summary>
	/// Created or destroyed by checkSceneButton, depending on the current scene.
	/// </summary>
	static GameObject _scenebutton = null;

	/// <summary>
	/// Uses _body, so sceneSet must already have instantiated the prefab before this runs.
	/// </summary>
	void Start(){

		//セーブデータ読み込み
		m_savedata = record.load();

        pausetime.StartDeltaTime();

		_scenechangeseq = scenechangeseq.none;

        AdsControll.InitAds();
        AdsControll.instance.ShowBanner_Mediation();
        // Parenting these objects under _body, which is kept across loads, keeps them alive
        // through scene changes.
        AdsControll.instance.transform.SetParent(_body.transform);

        GameObject soomlaobj = WelrenoStoreScript.InitSoomla();
        soomlaobj.transform.SetParent(_body.transform);
        soomlaobj.gameObject.name = "shop";


		// Builds or removes the scene button for the scene that sceneSet has already recorded.
		checkSceneButton();

		if(_scenebutton != null){
			_scenebutton.SendMessage("setRecordIcon",m_savedata.m_gamesetting.flag.check(settingflag.flagval.mailmark));
		}

		GameObject.DontDestroyOnLoad(this.gameObject);

		m_standby = true;
	}

	void Update(){

        pausetime.UpdateDeltaTime();

        float dt = pausetime.deltaTime;

		// A frame of a second or more is skipped for the fade, so one long stall cannot jump the
		// fade to its end. The transition step still runs.
		if(dt < 1.0f){
			updateFade(dt);
		}

		updateChangeScene(dt);

	}

    public void onAdButton()
    {
        advertise(advertiseid.iMobile);

        setPauseButton(true);
    }

    public static void adResponse()
    {
    }

	/// <summary>
	/// Zero timeScale freezes everything scaled by Time.timeScale. m_pause mirrors the state so
	/// setTogglePause can flip it.
	/// </summary>
	public static void pause(bool sw){
		m_pause = sw;
		Time.timeScale = sw ? 0 : 1;
	}

	public void setPauseButton(bool sw){
		screenBlocker(sw);
		_pausebutton.SetActive(sw);
		pause(sw);
	} 

	/// <summary>
	/// Flips the pause state. With defaultpause the blocker, the pause button and the scene
	/// button's block follow it; otherwise only the time scale changes.
	/// </summary>
	public void setTogglePause(bool defaultpause=true){
		bool currentpause = !m_pause;
		pause(currentpause);

		if(defaultpause){
			setPauseButton(currentpause);
			if(_scenebutton != null){
				_scenebutton.SendMessage("block",currentpause);
	        }
		} 
	}
		
	void tapeffect(){
		Vector3 tappos = Input.mousePosition;
 		_tapeffect.gameObject.transform.position = tappos;
		if (!_tapeffect.activeSelf) {
			_tapeffect.SetActive(true);		
		}
		// Calls effplay on each IEffectMessage component of the effect object. The null event data
		// is never read by the lambda.
		ExecuteEvents.Execute<IEffectMessage>(_tapeffect, null, (x, y) => x.effplay());
	}

	public void screenBlocker(bool sw) {
		//カバー（クリック無効化対象）

		//必要に応じてブロッカー追加
		_fadeScreenImage.color = new Color(0,0,0,0);
		_fadeScreenObj.SetActive(sw);
	}

	public void screenBlockerColor(Color color) {
		//銀玉だけ枠色成り色変更
		_fadeScreenImage.color = color;
    }

	static GameObject _yesnobutton;
	static GameObject _pausebutton;

	public void frontBlocker(bool sw) {
		_frontblockerObj.SetActive(sw);
	}	

	/// <summary>
	/// Blocks the screen, shows the dialog and hands the config to its init handler.
	/// </summary>
	public void setYesNo(yesnoconfig _config){

		screenBlocker(true);

		_yesnobutton.SetActive(true);

		_yesnobutton.SendMessage("init",_config);

		// Scenes where isNeedSceneButton keeps no button, the game scene among them, have none to
		// block.
		if(_sceneid[(int)scenetype.current] != sceneid.game && _scenebutton != null){
        	_scenebutton.SendMessage("block",true);
        }
	}

	public void closeYesNo(){
		// The fade screen is also the transition's black cover, so it is only hidden when no
		// transition is running.
		if(_scenechangeseq == scenechangeseq.none){
			screenBlocker(false);
		}

		_yesnobutton.SetActive(false);

		if(_sceneid[(int)scenetype.current] != sceneid.game && _scenebutton != null){
        	_scenebutton.SendMessage("block",false);
        }
	}

	public void OnTouch(){
		tapeffect();
	}

	//シーン遷移
	public static void sceneSet(sceneid id,bool useOpeningFade=true){   //初期化

		// The _func and _sceneid arrays and the prefab are built once, by whichever scene calls
		// first. Later calls only record the current scene and find its camera.
		if(_func == null){
			_func = new execFunc[(int)funcid.max];
			for(int i=0;i<(int)funcid.max;i++){
				_func[i] = null;
			}
		}

		if(_sceneid == null){
		    //最初にマネージャーを生成しておいて常時存在させる
			_sceneid = new sceneid[(int)scenetype.max];
			for(int i=0;i<(int)scenetype.max;i++){
				_sceneid[i] = sceneid.invalid;
			}
		}

		if(_body == null){

			Object prefab = Resources.Load("Prefabs/common/scenemanager");
			
			GameObject obj = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			obj.name = "scenemanager";

			Transform trans = obj.transform.FindChild("systemcanvas");

			foreach(Transform child in trans){
				switch(child.name){
				case "canvasobject":
					_systemcanvas = child;
					break;
				case "Kaw_Tex_Tap_S":
					_tapeffect = child.gameObject;
					_tapeffect.SetActive(false);
					break;
                case "frontblocker":
                    _frontblockerObj = child.gameObject;
                    _frontblockerObj.SetActive(false);
                    break;
				}
			}


			// _systemcanvas must have been found in the loop above, because the remaining UI is
			// looked up under it.
			_fadeScreenObj = _systemcanvas.FindChild("fadescreen").gameObject;
			_fadeScreenImage = _fadeScreenObj.GetComponent<Image>();


			_yesnobutton = _systemcanvas.FindChild("yesno").gameObject;
			_yesnobutton.SetActive(false);

			_pausebutton = _systemcanvas.FindChild("pausebutton").gameObject;
			_pausebutton.SetActive(false);

			_loading = _systemcanvas.FindChild("loading").gameObject;
			_loading.SetActive(false);

			m_gametable = new gametable();

			GameObject.DontDestroyOnLoad(obj);

			_body = obj;
		}

		// prev is invalid only before the first transition, so the opening fade applies only to
		// the first scene.
		if(getSceneId(scenetype.prev) == sceneid.invalid){

			_fadeScreenImage.color = new Color(0,0,0,1);

			// Without the opening fade, _fadestate stays black. A later fadeout then refuses to
			// start, and the transition's fadeout step proceeds at once because it only waits for
			// black.
			if(useOpeningFade){

				fadein(DEFAULTFADESPEED,true);
			}else{
				m_skipopeningfade = false;
			}
		}
		// waitinit polls this id to learn that the loaded scene has registered itself.
		setSceneId(scenetype.current,id);

		m_cameratrans = GameObject.Find("Main Camera").transform;
	}

	public static bool isActive(){
		return(_body != null);
	}

	/// <summary>
	/// Does nothing unless the manager exists and the screen is black. bInit forces full opacity
	/// for one frame through fadeininit.
	/// </summary>
	public static void fadein(float speed=DEFAULTFADESPEED, bool bInit = false){//フェードイン

		if(isActive()){
			if(_fadestate == fadestate.black){
				_fadestate = bInit ? fadestate.fadeininit : fadestate.fadein;
				_fadeScreenObj.SetActive(true);
				_currentFadeProgress = 0;
				SetFadeSpeed(speed);

			}
		}

	}

	public static void fadeout(float speed=DEFAULTFADESPEED,bool bInit = false){//フェードアウト

		if(_fadestate == fadestate.none){
			_fadestate = bInit ? fadestate.fadeoutinit : fadestate.fadeout; 
			_fadeScreenObj.SetActive(true);
			_currentFadeProgress = 0;
			SetFadeSpeed(speed);
		}
	}

	/// <summary>
	/// True in every state except none, including black and screenlock.
	/// </summary>
	public static bool isFading(){
		return (_fadestate != fadestate.none);
	}

	public static fadestate getFadeState(){
		return(_fadestate);
	}

	/// <summary>
	/// Progress is elapsed time divided by speed, clamped to 1. At speed 0.5 and 60 fps, steps of
	/// about 0.0167 reach alpha 1 after 30 frames. Speed 0 completes on the first frame.
	/// </summary>
	public static void updateFade(float dt){//フェード処理

		if(_fadestate != fadestate.none){

    		Color color = _fadeScreenImage.color;
            _currentFadeProgress += dt;

            float fadeProgress = (_currentFadeSpeed == 0) ? 1.0f : (_currentFadeProgress / _currentFadeSpeed);

            if (fadeProgress > 1.0f)
            {
                fadeProgress = 1.0f;
            }

            switch (_fadestate)
			{ 
                // The init states only set the starting color for one frame, but that frame's dt
                // is already counted in the progress.
                case fadestate.fadeoutinit:
                    _fadeScreenImage.color = new Color(0, 0, 0, 0);
                    _fadestate = fadestate.fadeout;
                    break;
                case fadestate.fadeout:
                    color.a = fadeProgress;

                    // The exact comparison works because progress is clamped to 1 above.
                    if (fadeProgress == 1)
                    {
                        _fadestate = fadestate.black;
                        // Once the screen is black, iTween.Stop halts all running tweens.
                        iTween.Stop();
                    }
                    _fadeScreenImage.color = color;
                    break;
                case fadestate.black:
                    break;

                case fadestate.fadeininit:
                    _fadeScreenImage.color = new Color(0, 0, 0, 1);
                    _fadestate = fadestate.fadein;
                    break;
                case fadestate.fadein:

                    color.a = 1.0f - fadeProgress;

                    if (color.a == 0)
                    {
                        // fadeend takes one more frame to hide the screen and return to none.
                        _fadestate = fadestate.fadeend;
                    }
					_fadeScreenImage.color = color;
					break;

				case fadestate.fadeend:
					_fadeScreenObj.SetActive(false);
					_fadestate = fadestate.none;
					break;

				case fadestate.screenlock:
					break;

		   }

		}
	}

    public static void SetFadeSpeed(float speed)
    {
        _currentFadeSpeed = speed;
    }


	//切り替えシーケンス
	public static void updateChangeScene(float dt){
		// Advances at most one step per frame. Each step waits for its condition: full black, the
		// new scene's sceneSet, cleared init flags, then the end of the fade.
		if(_scenechangeseq != scenechangeseq.none){

			switch(_scenechangeseq){

				case scenechangeseq.fadeout:
					if(_fadestate == fadestate.black){ 

                        // Runs the leaving scene's term callbacks before its objects unload.
                        term();

                        // setBuyItem may set _needsave, so it runs before the save check.
                        setBuyItem();

						if(_needsave){
							record.save(m_savedata);
							_needsave = false;
						}

						//ロードに行くシーンでも一旦出す
                        if (!_loading.activeSelf)
                        {
                            _loading.SetActive(true);
                        }

                        // Clearing current lets waitinit detect the new scene once its sceneSet
                        // registers it.
                        _sceneid[(int)scenetype.prev]    = _sceneid[(int)scenetype.current];
						_sceneid[(int)scenetype.current] = sceneid.invalid;

						sceneid current = _sceneid[(int)scenetype.next];
						_sceneid[(int)scenetype.next] = sceneid.invalid;
						
						Application.LoadLevel(System.Enum.GetName(typeof(sceneid), (int)current));

						_scenechangeseq = scenechangeseq.waitinit;
					}

					break;

				case scenechangeseq.waitinit:

					// Only the loaded scene's sceneSet sets current again.
					if(_sceneid[(int)scenetype.current] != sceneid.invalid){

						_scenechangeseq = scenechangeseq.waitload;  

						checkSceneButton();

						setFrontBlocker(false);

					}

				break;

				case scenechangeseq.waitload:

					// If the new scene registers no init flags, this passes on the next frame.
					if(isInitComplete()){

						_loading.SetActive(false);

						if(!m_skipopeningfade && _sceneid[(int)scenetype.current] != sceneid.game){
							// Reuses the last speed, which changeScene's fadeout set through
							// SetFadeSpeed.
							fadein(_currentFadeSpeed);
						}
						else
						{
							m_skipopeningfade = false;
						}

						_scenechangeseq = scenechangeseq.fadein;
						// Entering the game scene removes the banner, and leaving it shows the
						// banner again. Moves between other scenes leave the banner as it is.
						if( _sceneid[(int)scenetype.prev] != sceneid.game){
							if( _sceneid[(int)scenetype.current] == sceneid.game){

                            	AdsControll.instance.DelBanner();
							}

						}else{
							if( _sceneid[(int)scenetype.current] != sceneid.game){
                            	AdsControll.instance.ShowBanner_Mediation();
							}
						}
					}

				break;

				case scenechangeseq.fadein:
					// The game scene starts no fade in and stays black, so isFading remains true;
					// the id check ends the sequence anyway.
					if(!isFading() || _sceneid[(int)scenetype.current] == sceneid.game){
						if (_scenebutton != null) {
							_scenebutton.gameObject.SendMessage("block", false);
						}
						_scenechangeseq = scenechangeseq.none;
					}
				break;

			}
		}
	}

	/// <summary>
	/// Ignored while a transition runs. Asking for the current scene does nothing, except for game,
	/// which can restart itself.
	/// </summary>
	public static void changeScene(sceneid id,float fadespeed){//シーン切り替え

		if(isChangeSceneComplete()){

			if(_sceneid[(int)scenetype.current] != id || id == sceneid.game){

                fadeout(fadespeed);
                _sceneid[(int)scenetype.next] = id; 
                _scenechangeseq = scenechangeseq.fadeout;

				if(_yesnobutton != null && _yesnobutton.activeSelf){
					closeYesNoButton();
				}

                if(id == sceneid.game && _scenebutton != null){
					_scenebutton.SendMessage("move",false);
				}

			}

		}
	}

	public static bool isChangeSceneComplete(){
		return(_scenechangeseq == scenechangeseq.none);
	}

	//バックボタンで戻れるシーン
	//どこかのシーンからゲームシーンに飛ぶ
	public static void backScene(bool scenechange = true){
		// Runs the term callbacks and loads the stored back scene at once, with no fade, no save
		// and no shift of the scene ids.
		if(_sceneid[(int)scenetype.back] != sceneid.invalid){

			int current = (int)_sceneid[(int)scenetype.back];
			term ();
			_sceneid[(int)scenetype.back] = sceneid.invalid;
			Application.LoadLevel(System.Enum.GetName(typeof(sceneid), current));
		}
	}

	public static string getSceneName(sceneid id){
		return(System.Enum.GetName(typeof(sceneid), (int)id));
	}

	/// <summary>
	/// Linear, case-sensitive match on the enum names. Returns invalid when no name matches.
	/// </summary>
	public static sceneid getSceneIdFromName(string name){
		foreach(sceneid id in System.Enum.GetValues(typeof(sceneid))){
			string txt = System.Enum.GetName(typeof(sceneid), id);
			if(txt == name){
				return(id);
			}
		}
		return(sceneid.invalid);
	}

	/// <summary>
	/// Returns true only when the stored id actually changed.
	/// </summary>
	public static bool setSceneId(scenetype type, sceneid id){
		bool ret = false;
		if(_sceneid[(int)type] != id){
			_sceneid[(int)type] = id;
			ret = true;
		}
		return(ret);
	}

	public static sceneid getSceneId(scenetype type){
		return(_sceneid[(int)type]);
	}

	/// <summary>
	/// Needs _func, which sceneSet builds.
	/// </summary>
	public static void setExecFunc(funcid id,execFunc func){
		_func[(int)id] += func;
	}
	public static void resetExecFunc(funcid id){
		_func[(int)id] = null;
	}

	/// <summary>
	/// Clears the term slot after invoking it, so each registered handler runs once.
	/// </summary>
	public static void term(){
		if(_func[(int)funcid.term] != null){
			_func[(int)funcid.term]();
			scenemanager.resetExecFunc(funcid.term);
		}

	}
	
	public static void checkSceneButton(){

		if(!isNeedSceneButton()){
			if(_scenebutton != null){		
				iTween.Stop(_scenebutton);
				Destroy(_scenebutton);
				_scenebutton = null;
			}	
		}
		else{
			if(_scenebutton == null){
				Object prefab = Resources.Load("Prefabs/common/scenebutton");
				_scenebutton = Instantiate(prefab) as GameObject;
				_scenebutton.transform.SetParent(_systemcanvas);
				_scenebutton.SendMessage("init");
			}
			else{
				_scenebutton.SendMessage("updateButton");
				
			}
		}
	}

	/// <summary>
	/// Needs a scene button, which exists only in scenes where isNeedSceneButton is true.
	/// </summary>
	public static void disableSceneButton(bool sw){
		
			_scenebutton.SendMessage("disable",sw);

	}

	/// <summary>
	/// Replaces the mask with the low flagnum bits set. For example, setInitFlag(3) gives 7.
	/// i&amp;31 wraps any index above 31 back onto the low bits.
	/// </summary>
	public static void setInitFlag(int flagnum){
		_initflag = 0;
		for(int i=0;i<flagnum;i++){
			_initflag |= 1 << (i&31);
		}
	}
	
	public static void addInitFlag(int flagno){
		_initflag |= 1 << (flagno&31);
	}

	public static void unsetInitFlag(int flagno){
		// XOR flips the bit, so it clears only a bit that is currently set.
		_initflag ^= 1 << (flagno&31);
	}

	/// <summary>
	/// True if any of the given bits is still pending.
	/// </summary>
	public static bool checkInitFlags(int bitflags){
		return((_initflag & bitflags) != 0);
	}

	public static bool isInitComplete(){
		return(_initflag == 0);
	}
	public static Transform getCameraTrans(){
		return(m_cameratrans);
	}

	public static void moveSceneButton(bool sw){

			_scenebutton.SendMessage("move",sw);
		
	}

	public static void enableSceneButton(bool sw){
	
			// The button's block message takes the inverse of enabled.
			_scenebutton.SendMessage("block",!sw);

	}

	public static bool isNeedSceneButton(){
		sceneid currentid = getSceneId(scenetype.current);

		bool ret = true;

		switch(currentid){
		case sceneid.start:
		case sceneid.ci:
		case sceneid.game:
		case sceneid.goal:
		case sceneid.firstplay:
			ret = false;
			break;
		}

		return(ret);
	}

	/// <summary>
	/// These wrappers need _body, which sceneSet creates.
	/// </summary>
	public static void setScreenBlocker(bool sw){
		_body.SendMessage("screenBlocker",sw);
	}

	public static void setScreenBlockerColor(Color color){
		_body.SendMessage("screenBlockerColor",color);
	}

	public static void setFrontBlocker(bool sw){
		_body.SendMessage("frontBlocker",sw);
	}

	public static void setYesNoButton(yesnoconfig _config){
		_body.SendMessage("setYesNo",_config);
	}

	public static void closeYesNoButton(){
		_body.SendMessage("closeYesNo");
	}

	public static void setCanvas(){
				GameObject go = GameObject.Find ("Canvas");
                // Reparents the manager under the scene object named Canvas.
                _body.transform.SetParent(go.transform);
	}

	public static void advertise(advertiseid aid){
	}


	public static void TogglePause(bool defaultpause){
		_body.SendMessage("setTogglePause",defaultpause);
	}

	public static savedata readrecord(){
		return(m_savedata);
	}

	/// <summary>
	/// Marks the save data dirty, so callers use this instead of readrecord before changing it.
	/// </summary>
	public static savedata writerecord(){
		_needsave = true;
		return(m_savedata);
	}

	public static void setRecordButtonMark(bool sw){
		if(sw){
			// Writes only when the flag actually changes, so no extra save is triggered.
			if(!m_savedata.m_gamesetting.flag.check(settingflag.flagval.mailmark)){
				writerecord().m_gamesetting.flag.set(settingflag.flagval.mailmark);
				if(_scenebutton != null){
					_scenebutton.SendMessage("setRecordIcon",sw);
                }
			}
		}else{
			if(m_savedata.m_gamesetting.flag.check(settingflag.flagval.mailmark)){
				writerecord().m_gamesetting.flag.unset(settingflag.flagval.mailmark);
				if(_scenebutton != null){
					_scenebutton.SendMessage("setRecordIcon",sw);
			    }
		    }
		} 
	}

    private void OnApplicationQuit()
    {
        if (_needsave)
        {
            record.save(m_savedata);
        }
    }

    /// <summary>
    /// Applies the pending purchase to the stock items and clears the pending id. It stops at the
    /// first shop entry whose store id matches; if none matches, the id stays pending.
    /// </summary>
    private static void setBuyItem(){


        if (WelrenoStoreScript.tempPurchID != null)
            {
                shopdictionary _dict = utility.XmlUtil.Deserialize<shopdictionary>("shop");

                foreach (shopdata sdata in _dict.data)
                {
                    if (sdata.storeid == WelrenoStoreScript.tempPurchID)
                    {
                        scenemanager.m_savedata.m_stockitem.addValue((stockitemid)sdata.item, sdata.num);

                        if (!_needsave)
                        {
                            _needsave = true;
                        }
                        WelrenoStoreScript.tempPurchID = null; 
                        break;
                    }
                }
            }

    }
       
}
