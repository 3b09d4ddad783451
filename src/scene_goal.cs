/*
 * Runs the goal scene as a state machine polled from Update. init waits for scene setup and the
 * saved record, picks one of five prefab patterns and updates the clear flags. prewarm waits half
 * a second. fadewait waits for the fade to end and has the chosen character say a line. play waits
 * for a tap and then leaves. Pattern 4 is used on reaching maximum growth, pattern 0 on a first
 * stage clear, and otherwise a random pattern from 1 to 3.
 */
using UnityEngine;

public class scene_goal : MonoBehaviour
{
    enum seq
    {
        init,
        prewarm,
        fadewait,
        play,
    }
    seq _seq;
    GameObject _char;
    int _setid;
    bool _isAllClear;           //超えちゃったらダメだなあ
    bool _isAllClearFirst;
    float _wait;

    string[] _kawazutext = new string[]{
												"よく来たのう！\nまずはタローに樹を\n伸ばしてもらうのじゃ！",			//0
												"下フリックで鳥やUFOを\n避けられるのじゃ！",						//1
												"上フリックでジャンプ\nじゃぞ！",									//2       
												"手紙は【キロク】の妖精から読むことが出来るのじゃ！",				//3
												"金の卵を集めると\n【石板】を授けるぞい！",							//4
                                    			"コインを集めて\n【蛙店】でアイテムを\n買うのじゃ！",					//5
                                    			"青い【マナ】は樹を\n伸ばすのに必要じゃぞ！",						//6
                                    			"失敗しても【層】から\nやり直せるぞい！",							//7
                                    			"【層】の途中で終わるとコインと卵を失うぞい！",					//8
                                    			"行ったことのある\n【層】までは一気に\n走り抜けられるのじゃ！",		//9
                                    			"出来るだけ長く\n走り続けるのじゃぞ！",							//10
                                    			"青い【マナ】は出来る\nだけ取るのじゃぞ！",						//11
                                    			"走り続けると【LV】が\n上がるのじゃ！",							//12
                                    			"【LV】が上がると進む\n距離が増えるのじゃ！",						//13
                                    			"【LV】が上がると同じ\n数の【マナ】でも樹が\n高くのびるぞい！",		//14
                                    			"道中のアイテムは出来るだけ取るのじゃ！",						//15
                                    			"＄マークのアイテムで\n【フィーバー】発生じゃ！",					//16
                                    			"良く頑張っておるが\nこの樹はまだまだ\n伸びるぞい！",				//17
                                    			"また会ったのう！\nまだ上を目指す気か？\n若さじゃのう…",			//18
                                    			"おぬし頑張るのう…\nさらなる高みを目指すのじゃな",			//19
                                    
                                    			@"こんなところまで来るなんて凄いね君は！更に上を目指すのなら、少し楽に行けるようにしておいたよ。",//20
                                    			"え？ここまで来ちゃったの？凄すぎるよ君は！\nキロクはこれ以上増えないけど引き続き楽しんでよ！",//21
                                            };

	// Use this for initialization
	void Start ()
	{
		scenemanager.sceneSet( sceneid.goal ,true);
		scenemanager.SetFadeSpeed(0.5f);
		scenemanager.setExecFunc(scenemanager.funcid.term,term );
		_seq = seq.init;
		scenemanager.setInitFlag((int)goalinit.max);
		soundmanager.bgmPlay(bgmid.bgm02);
	}

	// Update is called once per frame
	void Update ()
	{
		switch(_seq)
		{
		case seq.init:
			// Setup runs only once the scene init bit is reported and the save record is loaded.
			if( scenemanager.checkInitFlags(1 << (int)goalinit.scene) && scenemanager.readrecord() != null)
			{
				GameObject.Find("01_Top_Main").GetComponent<ParticleSystem>().Play();
				GameObject.Find("04_Top_Kir").GetComponent<ParticleSystem>().Play();
				GameObject.Find("Kaw_ef_Moya").GetComponent<ParticleSystem>().Play();

                // This is read before the branches, so a first stage clear selects pattern 0
                // unless it is also an all clear.
                bool firstclear = !scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.stageclear);              //ステージクリア
				_isAllClear = (gamemanager.m_pastDist == gamemanager.MAXGROWTH);
				_setid = 0;
				if(_isAllClear)
				{
                    _setid = 4;
                    if (!scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.allclear))
                    {
                        scenemanager.writerecord().m_gamesetting.flag.set(settingflag.flagval.allclear);
						_isAllClearFirst = true;
                    }
                    else
                    {
                        _isAllClearFirst = false;
                    }
                    //全クリしたので消してやる
                    scenemanager.writerecord().m_bookkeeping.setValue((int)bookkeepingid.growth, (long)gamemanager.cleardistance_initialize);
                    scenemanager.writerecord().m_bookkeeping.setValue((int)bookkeepingid.maxfloor, 0);
                    scenemanager.writerecord().m_gamesetting.level = 0;
                    scenemanager.writerecord().m_gamesetting.exp = 0;
					record.save(scenemanager.readrecord());
				}
                else if (firstclear)
                {
                    scenemanager.writerecord().m_gamesetting.flag.set(settingflag.flagval.stageclear);
                }
				else
				{
					// Random.Range with int bounds excludes the upper bound, so this yields 1, 2
					// or 3.
					_setid = Random.Range(1,4);
				}
				// Loads Prefabs/top/pat_0 through pat_4 and places the instance under "contents"
				// at anchored position (0, 32) with unit scale.
				Object prefab = Resources.Load(string.Format("Prefabs/top/pat_{0}",_setid));
				GameObject obj = Instantiate( prefab) as GameObject;
				obj.transform.SetParent( GameObject.Find("contents").transform );
				((RectTransform)obj.transform).anchoredPosition = new Vector2(0,32);
				obj.transform.localScale = new Vector3(1,1,1);
				if (_setid == 4)
				{
					_char = obj.transform.Find("taro").gameObject;
                    // Pattern 4's "eff" is moved under this scene's "3d" child and reset to its
                    // origin, and its second child is placed at world y 10.
                    var threeD = base.transform.FindChild("3d");
                    var eff = obj.transform.Find("eff").transform;
                    eff.gameObject.transform.SetParent(threeD);
                    eff.localScale = new Vector3(1, 1, 1);
                    eff.position = new Vector3(0, 0, 0);
                    eff.localPosition = new Vector3(0, 0, 0);
                    eff.GetChild(1).position = new Vector3(0, 10, 0);
				}
				else{
					
					// The other patterns speak through the first child of their "bigkawazu"
					// object.
					_char = obj.transform.Find( "bigkawazu").GetChild(0).gameObject;
				}
				// Setup unsets the scene flag when done. The move to prewarm waits until
				// scenemanager reports that all init is complete.
				scenemanager.unsetInitFlag((int)goalinit.scene);
			}
            if (scenemanager.isInitComplete())
            {
                // This replaces the bgm02 that Start began.
                soundmanager.bgmPlay(bgmid.bgm01);
                _wait = 0.5f;
                _seq = seq.prewarm;
            }
			break;
		case seq.prewarm:
			_wait -= Time.deltaTime;
			if(_wait <= 0)
			{
				GameObject.Find("01_Top_Main").GetComponent<ParticleSystem>().Play();
				_seq = seq.fadewait;
			}
			break;
			
		case seq.fadewait:
			if(!scenemanager.isFading())
            {
		        int messageno = 0;
		        if( _setid == 0 ){
			        messageno = 0;
		        }else if( _setid == 4 ){
			        // With 22 lines, a first all clear says index 20 and later all clears say
			        // index 21.
			        messageno = _isAllClearFirst ? _kawazutext.Length-2 : _kawazutext.Length-1;
		        }else{
			        //最終草原の王本文削除
			        messageno = Random.Range(1,_kawazutext.Length-2);
		        }

				// SendMessage calls a method named message on the chosen character's components.
				_char.SendMessage("message",_kawazutext[messageno]);
				_seq = seq.play;
			}
			break;
			
		case seq.play:
			if(Input.GetMouseButtonDown(0))
            {
				// After an all clear, always the title; otherwise taro when mana is at least 100.
				sceneid next = _isAllClear ? sceneid.title : (((scenemanager.readrecord().m_stockitem.getValue(stockitemid.mana) >= 100))? sceneid.taro : sceneid.title);
				scenemanager.changeScene(next,0.5f);
			}
			break;
		}
	}	

	void term(){
	}
}
