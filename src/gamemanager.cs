/*
 * Runs one play of the game scene as a per-frame state machine held in the static m_gameseq. The
 * init state maps distances from the saved record onto world heights. Warmup, fade-in and the
 * start demo then lead to play. Play turns the player's height into distance, floor, stage and
 * difficulty, and walks the clear steps. Clear, continue, result and retry branches open dialogs
 * and change scenes. Most state is static, so other components steer a run through static methods
 * such as setContinue, gameReset, commitResult and the condition-flag helpers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class gamemanager : MonoBehaviour
{
    /// <summary>
    /// When false at Start, the dbgmaphitoff condition flag is set.
    /// </summary>
    public bool maphit = true;
    /// <summary>
    /// When false at Start, the dbgenemyhitoff condition flag is set.
    /// </summary>
    public bool enemyhit = true;
    /// <summary>
    /// When true, play never checks for the clear line, so the run has no clear sequence.
    /// </summary>
    public bool endless = false;
    public int stageenv;
    public const long MAXGROWTH = 9874403810;    //この値を超えたら計算をとめておけばだいじょぶ
    /// <summary>
    /// Turns record distance divided by the level speed into world height. With 800 distance at
    /// speed 8, the course is 800 / 8 * 25 = 2500 units tall.
    /// </summary>
    public const double REALSPEED = 25.0;
    /// <summary>
    /// Degrees between neighbouring lanes in getLinePos.
    /// </summary>
    public const float PLAYERMOVEANGLE = 15.0f;
    /// <summary>
    /// Base radius of lane positions in getLinePos; the caller's r_add is added to it.
    /// </summary>
    public const float MAPFACEDIST = 7.5f;
    public const float PLAYERDIST = 8.2f;
    /// <summary>
    /// World height of one map block. A cleardistance of 4100 gives m_clearBlock = round(4100 / 15)
    /// = 273.
    /// </summary>
    public const float MAPBLOCKHEIGHT = 15.0f;
    /// <summary>
    /// Added to cleardistance, with 20 more, to place the cloud at init.
    /// </summary>
    public const float CLEARRUNDIST = 30f; 
    public static GameObject m_canvas = null;
    public static Transform m_uiroot = null;
    public static gameseq m_gameseq = gameseq.init;
    /// <summary>
    /// Set by the flick handlers, read by playerInput and reset to none at the end of every Update,
    /// so one flick acts for at most one frame.
    /// </summary>
    private static flickdir _flickdir = flickdir.none;
    public static playerroot m_playerroot = null;
    public static int m_currentgrowth = -1;
    /// <summary>
    /// Distance reached in record units. -1 means no run yet, init turns that into 0, and play
    /// rewrites it every frame. getExp, getOnetimeDistance and commitResult read it. It is static,
    /// so its value outlives a scene reload.
    /// </summary>
    public static double m_pastDist = -1;
    /// <summary>
    /// cleardistance measured in map blocks; checkClearBlock compares block numbers against it.
    /// </summary>
    public static int m_clearBlock = 0;

    public Sprite[] pauseicon;

    /// <summary>
    /// Difficulty thresholds, multiplied by 100 in checkDifficulty and compared with distance. The
    /// final -1 never passes the greater-than-zero test. It has 31 entries, the same count as
    /// _LevelTable, so m_difficulty can index both.
    /// </summary>
    public static int[] _difficultyTable = new int[]
    {
        6,     //F2  <= Max1,    距離だけで難易度が上がる // < Max2　// pagedata.Max_stage[0]
        16,     //F7  <= 69.2%、距離の割合　　　// 5
        25,     //F11 <= .. // 9
        40,     //F14 <= ..　// 13
        70,    //F1W <= .. // 16
        100,    //F2W <= .. // 20
        130,   //F31 <= .. // 24
        170,   //F36 <= .. // 28
        210,   //FS1 <= .. // 32
        260,   //FS4 <= .. // 36
        340,   //FS7 <= .. // 39
        420,   //X2-4 <= .. // 43
        580,   //X3-? <= .. // 46
        700,   //W16   <= .. // 49
        900,   //W25   <= .. // 52 
        1400,  //L17   <= // 55 
        1900,  //L33   <= // 58 
        2300,  //L45   <= // 61 
        2800,  //L57   <= // 64 
        3400,  //B6    <= // 67 
        4200,  //B11   <= // 69
        5300,  //B15   <= // 71
        7800,  //B20   <= // 73
        10000, //B24   <= // 75
        30000, //B26   <= // 77
        60000, //B35-4 <= // 77
        300000,//B39   <= // 80
        1000000,//B48   <= // 83
        3000000,   //B51   <= // 87
        9000000,    //B55   <= // 91 
        -1, //TOP
    };

    /// <summary>
    /// Flag set for each difficulty index. createLevelTable splits each entry into barricade, map
    /// and enemy bit groups, and checkLevelTable tests it at the current m_difficulty.
    /// </summary>
    public static levelobject[] _LevelTable = new levelobject[]
    {
        levelobject.branch,        //初期レベル
        levelobject.hole,
        levelobject.thunder,
        levelobject.ufo,
        (levelobject)17,
        (levelobject)37,
        (levelobject)37,
        (levelobject)73,
        (levelobject)53,
        (levelobject)205,
        (levelobject)85,
        (levelobject)54,
        (levelobject)185,
        (levelobject)297,
        (levelobject)150,
        (levelobject)353,
        (levelobject)179,
        (levelobject)89,
        (levelobject)187,
        (levelobject)85,
        (levelobject)235,
        (levelobject)441,
        (levelobject)125,
        (levelobject)246,
        (levelobject)422,
        (levelobject)221,
        (levelobject)187,
        (levelobject)183,
        (levelobject)237,
        (levelobject)503,
        (levelobject)511,
    };

    /// <summary>
    /// Index into _difficultyTable and _LevelTable. Start resets it to 0, and here only
    /// checkDifficulty changes it, upward only, up to Length - 1.
    /// </summary>
    public static int m_difficulty = 0;
    /// <summary>
    /// Run totals for indices 0..2, which commitResult compares with the coin, mana and egg
    /// records. updateItemCount adds to them; setContinue and gameReset zero them.
    /// </summary>
    public static int[] m_itemtotalcount = new int[3];
    /// <summary>
    /// Set at init when the run opens with a nonzero additional stretch. Play clears it on the
    /// first frame past _real_additionalDist.
    /// </summary>
    bool _isInflationRun = false;

    private static conditionflag _conditionflag;

    /// <summary>
    /// The record's growth value: the distance the run reaches at the clear line, and the cap on
    /// every distance shown during play.
    /// </summary>
    double _totalDist;
    /// <summary>
    /// Distance already credited before this run: m_pastDist, or the distance of the best floor.
    /// </summary>
    double _outrangeDist;
    /// <summary>
    /// World height of the opening stretch, at most 75. Over it the credited _outrangeDist is
    /// counted up from 0.
    /// </summary>
    double _real_additionalDist;
    /// <summary>
    /// World height over which the rest of the distance, _totalDist - _outrangeDist, is counted.
    /// </summary>
    double _real_baseDist;

    double _distanceRatio;
    double _outrangeRatio;

    double _score = 0.0;
    double _crimb = 0.0;

    /// <summary>
    /// World height of the clear line. Init overwrites the initial value.
    /// </summary>
    public double cleardistance = cleardistance_initialize;
    public static double cleardistance_initialize = 4100.0;

    /// <summary>
    /// Captured in Start from Random.seed.
    /// </summary>
    public static int m_randomseed;
    /// <summary>
    /// Countdown shared by warmup (counted in frames), the clear result screens (seconds) and the
    /// scene-end waits.
    /// </summary>
    float _tmptimer = 0.0f;
    bool _clearvoice = false;

    GameObject _dialog;
    GameObject _distgauge;
    GameObject _pausescreen;

    static UnityEngine.GameObject _welreno;
    /// <summary>
    /// Distance already turned into experience; getExp advances it.
    /// </summary>
    static double _expoffset;   // 経験値取得用オフセット
    /// <summary>
    /// Distance at which the current single flight began; getOnetimeDistance subtracts it.
    /// </summary>
    static long _oneshotoffset; // 飛距離取得用オフセット
    /// <summary>
    /// Makes the goal announcement fire once per run.
    /// </summary>
    bool _goalannounce = false;

    float _playtime = 0.0f;

    /// <summary>
    /// Best floor from the record, read at init; floor-up and stage letters only fire beyond it.
    /// </summary>
    static int _maxFloor = 0;
    /// <summary>
    /// Current floor index, -1 before init. It only rises during play.
    /// </summary>
    static int _curFloor = -1;
    static Text _debugtext = null;
    /// <summary>
    /// Stage of the current floor, kept to spot stage changes.
    /// </summary>
    int _stage = 0;
    bool _isAllClear;

    Image _pauseimage;

    void Start()
    {
        m_gameseq = gameseq.init;
        m_canvas = GameObject.Find("Canvas");
        m_uiroot = m_canvas.transform.GetChild(0).FindChild("ui");

        // Each bit marks a load that must finish. The init case clears the gameinit.scene bit
        // itself, then waits for isInitComplete.
        scenemanager.setInitFlag((1 << 0)  //テーブル読み込み待機
                               | (1 << 1)  //マップ生成待機
                               | (1 << 2)); //アイテムデータ読み込み待機

        m_playerroot = GameObject.Find("playerroot").GetComponent<playerroot>();
        scenemanager.sceneSet(sceneid.game, false);
        scenemanager.SetFadeSpeed(2.0f);
        // The scene's term step calls term, which destroys the player character.
        scenemanager.setExecFunc(scenemanager.funcid.term, term);

        // Replaces the whole static mask, so flags left from an earlier run do not carry over.
        letConditionFlag(conditionflag.null0);
        
        //初期化：ゲーム開始時に実行する
        m_randomseed = UnityEngine.Random.seed;

        if (maphit == false)
        {
            setConditionFlag(conditionflag.dbgmaphitoff);
        }
        if (enemyhit == false)
        {
            setConditionFlag(conditionflag.dbgenemyhitoff);
        }

        _score = 0.0f;
        _crimb = 0.0f;

        soundmanager.seName("game");


        _distgauge = GameObject.Find("distgauge");


        GameObject _pauseobj = GameObject.Find("pausebutton");
        _pausescreen = _pauseobj.transform.GetChild(0).gameObject;
        _pauseimage = _pauseobj.transform.GetChild(1).gameObject.GetComponent<Image>();

        GameObject _maincamera = GameObject.Find("Main Camera");
        if (gamedemo.m_isShortdemo)
        {
            _maincamera.transform.position = new Vector3(0, -20, -4);
            _maincamera.transform.eulerAngles = new Vector3(304.0f, 0, 0);
        }

        _welreno = GameObject.Find("welreno");
        _goalannounce = false;

        soundmanager.bgmStop(0.5f); 
        // Difficulty restarts here, but m_pastDist does not, so init's branch depends on what an
        // earlier run left.
        m_difficulty = 0;
    }

    void Update()
    {
        switch (m_gameseq)
        {
            case gameseq.init:
                // Unsetting gameinit.scene at the end of this block stops the check from passing
                // again, so the setup runs once per scene start.
                if (scenemanager.readrecord() != null && scenemanager.checkInitFlags(1 << (int)gameinit.scene))
                {
                    //最初だけここに入り、飛距離などを確定、その後は常に飛んだ距離を確定する
                    if (m_pastDist < 0)
                    {
                        _curFloor = 0;
                        m_pastDist = 0;
                        _expoffset = 0.0;
                        _oneshotoffset = 0;
                    }

                    // Raises difficulty to match distance already reached before the run starts.
                    checkDifficulty(m_pastDist);
                    _curFloor = scenemanager.m_gametable.m_stagedist.getFloor(m_pastDist);
                    _maxFloor = (int)scenemanager.readrecord().m_bookkeeping.getValue((int)bookkeepingid.maxfloor);
                    _stage = scenemanager.m_gametable.m_stagedist.getStage(_curFloor);
                    _isAllClear = scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.allclear);

                    double _additionalDist = 0.0;

                    _totalDist = scenemanager.readrecord().m_bookkeeping.getValue((int)bookkeepingid.growth);

                    // The run continues from m_pastDist with no opening stretch. The whole
                    // remaining distance maps onto the course: total 5000, past 3000, speed 10
                    // gives (2000 / 10) * 25 = 5000 units, and cleardistance is 5000.
                    if (m_pastDist > 0.0)
                    {
                        //追加の150mを付け足さない通常ステージ則
                        double _realdist = (_totalDist - m_pastDist) / scenemanager.m_gametable.m_level.getSpeed(scenemanager.readrecord().m_gamesetting.level, _isAllClear);
                        _real_baseDist = _realdist * REALSPEED;
                        _outrangeDist = m_pastDist;
                        cleardistance = Math.Round(_real_baseDist);
                        _distanceRatio = 1.0f;
                        _outrangeRatio = 0.0;
                        _real_additionalDist = 0.0;
                    }
                    else
                    {
                        //フロアクリアや通常ランを用意する
                        int _gainedfloor = (int)scenemanager.readrecord().m_bookkeeping.getValue((int)bookkeepingid.maxfloor);
                        _outrangeDist = scenemanager.m_gametable.m_stagedist.getFloorDistance(_gainedfloor);

                        double _realdist = (_totalDist - _outrangeDist) / scenemanager.m_gametable.m_level.getSpeed(scenemanager.readrecord().m_gamesetting.level, _isAllClear);
                        _real_baseDist = Math.Round(_realdist * REALSPEED);
                        _real_additionalDist = _outrangeDist < 75.0 ? _outrangeDist : 75.0;

                        // Both offsets start at the credited distance, so experience and
                        // single-flight distance count only what this run adds.
                        _expoffset = _outrangeDist;
                        _oneshotoffset = (long)_expoffset;

                        cleardistance = _real_baseDist + _real_additionalDist;
                        _outrangeRatio = _outrangeDist / _totalDist;
                        _distanceRatio = 1.0f - _outrangeRatio;

                        // A floor distance of 0 gives no stretch, so the run starts without the
                        // inflation effect.
                        if (_real_additionalDist > 0.0)
                        {
                            _isInflationRun = true;
                        }
                    }

                    _additionalDist = cleardistance;
                    // Blocks at or beyond this index are compared in checkClearBlock.
                    m_clearBlock = Mathf.RoundToInt((float)(cleardistance / MAPBLOCKHEIGHT));

                    // The cloud sits 50 units past the clear line.
                    map.setCloudpos((float)_additionalDist + CLEARRUNDIST + 20);
                    _distgauge.SendMessage("setRatio", 0f);

                    //UIパラメーター更新
                    ui.getParameter(uiparameterid.floor).set(1);
                    ui.getParameter(uiparameterid.coin).set(0);
                    ui.getParameter(uiparameterid.mana).set(0);
                    ui.getParameter(uiparameterid.egg).set(0);
                    ui.getParameter(uiparameterid.distcountdown).set(0);
                    // The floor display is one-based.
                    ui.getParameter(uiparameterid.floor).set(_curFloor + 1); //スタート直前で実行したい

                    ui.getParameter(uiparameterid.level).set(scenemanager.readrecord().m_gamesetting.level + 1);

                    // -1 makes setStageEnvironment pick the background from the record.
                    setStageEnvironment(-1);
                    scenemanager.unsetInitFlag((int)gameinit.scene);
                }
                // Reached on a later frame, once every loader and the scene change are done.
                if (scenemanager.isInitComplete() && scenemanager.isChangeSceneComplete())
                {
                    //ここでプレイヤー位置をゲーム開始直前のスライド位置にセットする
                    m_playerroot.setDemoPos();
                    // Ten-times speed during warmup lets the physics settle before the fade-in.
                    UnityEngine.Time.timeScale = 10.0f;
                    m_gameseq = gameseq.warmup;

                    if (gamedemo.m_isShortdemo && scenemanager.readrecord().m_gamesetting.characterid == (int)playerid.sailor)
                    {
                        GameObject _chara = playerroot.getCharacterTransform().gameObject;
                        _chara.SetActive(true);
                        _chara.SendMessage("setCloth", true);
                        _chara.SendMessage("setExternalPower", new Vector3(0, 5, 10));
                    }

                    // Counted per frame, not per second, so warmup lasts two Update calls.
                    _tmptimer = 2.0f;
                }
                break;

            case gameseq.warmup:
                // Subtracts one per call, ignoring deltaTime.
                _tmptimer -= 1.0f;
                if (_tmptimer <= 0.0f)
                {
                    //すこし待機してウォームアップ
                    UnityEngine.Time.timeScale = 1.0f;
                    scenemanager.fadein(2.0f, false);
                    m_gameseq = gameseq.fadeinwait;

                    if (gamedemo.m_isShortdemo && scenemanager.readrecord().m_gamesetting.characterid == (int)playerid.sailor)
                    {
                        GameObject _chara = playerroot.getCharacterTransform().gameObject;
                        _chara.SendMessage("setExternalPower", new Vector3(0, -10, 10));
                        _chara.SendMessage("setCloth", false);
                    }
                }
                break;

            case gameseq.fadeinwait:
                // The short demo does not wait for the fade to finish.
                if (!scenemanager.isFading() || gamedemo.m_isShortdemo)
                {
                    soundmanager.bgmPlay(bgmid.bgm00, true);
                    m_gameseq = gameseq.startdemo;
                    gamedemo.play();
                }
                break;

            case gameseq.startdemo:
                if (gamedemo.IsDemoEnd())
                {
                    m_gameseq = gameseq.play;
                    itemmanager.start();

                    m_playerroot.envEffectPlay(enveffectid.lea_rep);

                    //ここでプレイヤー位置をゲーム開始直前のスライド位置にセットする
                    m_playerroot.setGamePos();
                    playercharacter.eventSliding(false);

                    ui.helpericonstart();

                    if (_isInflationRun)
                    {
                        m_playerroot.inflationRunEffect(true);
                        ui.getParameter(uiparameterid.distcountdown).color(new UnityEngine.Color(1.0f, 0.3f, 0.3f, 1));
                    }
                }
                break;

            case gameseq.play:

                float _player_y = playerroot.getPosY();
                // A timeScale of 0 means paused. Input and distance are skipped then, but the
                // clear check below still runs.
                if (UnityEngine.Time.timeScale > 0.0f)
                {
                    playerInput();

                    // checkConditionFlag is true when any given bit is set, so either flag stops
                    // the gauge and distance update.
                    if (!checkConditionFlag(
                        conditionflag.disablegauge |
                        conditionflag.disabledistcount))
                    {
                        double _movedistance = 0.0;

                        // Opening stretch: height 0.._real_additionalDist maps linearly onto
                        // 0.._outrangeDist. A stretch of 75, credit of 200 and y of 30 give 0.4 *
                        // 200 = 80.
                        if (_player_y < _real_additionalDist)
                        {
                            //追加150m分の距離算出
                            float subratio = _player_y / (float)_real_additionalDist;
                            _movedistance = _outrangeDist * subratio;
                        }
                        else
                        {
                            // The first frame past the stretch turns off the effect and resets the
                            // countdown colour.
                            if (_isInflationRun)
                            {
                                //150m分に到達したら
                                m_playerroot.inflationRunEffect(false);
                                ui.getParameter(uiparameterid.distcountdown).color(new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1));
                                _isInflationRun = false;
                            }
                            //メインの距離算出
                            double _scratio = (_player_y - _real_additionalDist) / _real_baseDist;
                            _movedistance = (long)(_scratio * (_totalDist - _outrangeDist)) + _outrangeDist;
                        }

                        _playtime += Time.deltaTime;

                        //150m分の成果を足しこむ
                        if (_movedistance > _totalDist)
                        {
                            _movedistance = _totalDist;
                        }

                        float ratio = (float)(_movedistance / _totalDist);
                        distgauge.setGauge(ratio);

                        ui.getParameter(uiparameterid.distcountdown).set((long)_movedistance);

                        // Updated every frame, so a result or continue taken at any point sees the
                        // current distance.
                        m_pastDist = _movedistance;

                        int _checkfloor = scenemanager.m_gametable.m_stagedist.checkFloor(_curFloor, _movedistance);

                        // Floors only move forward. checkFloor works from the current floor and
                        // the new distance.
                        if (_curFloor < _checkfloor)
                        {
                            _curFloor = _checkfloor;
                            bool isFloorUp = false;
                            // The floor display, item banking and greeting happen only before the
                            // clear line and when the shown floor differs.
                            if (ui.getParameter(uiparameterid.floor).get() != _checkfloor + 1 && _player_y <= cleardistance)
                            {
                                ui.getParameter(uiparameterid.floor).set(_checkfloor + 1);
                                // Collected items go to the record at every floor up, not only at
                                // the end.
                                updateItemCount();
                                isFloorUp = true;
                            }

                            int gotstage = scenemanager.m_gametable.m_stagedist.getStage(_checkfloor);
                            bool _hasGotWelreno = false;
                            // The letter and mail action only fire on floors beyond the saved
                            // best, that is, on the first time a stage is reached.
                            if (_stage != gotstage)
                            {
                                if (_curFloor > _maxFloor)
                                {
                                    //かわずから場所ステージ変化できたよ報告
                                    scenemanager.writerecord().m_letter.add(gotstage - 1);
                                    if (!_welreno.activeSelf) _welreno.SetActive(true);
                                    _welreno.SendMessage("action", gamekawazu.actionid.mail);
                                    scenemanager.setRecordButtonMark(true);
                                    _hasGotWelreno = true;
                                }
                                _stage = gotstage;
                            }

                            // The floor-up greeting is skipped when it would overlap the letter,
                            // the additional stretch effect, or a welreno that is already on
                            // screen.
                            if (isFloorUp && !_hasGotWelreno && !_isInflationRun && !_welreno.activeSelf)
                            {
                                //フロアを更新したらきてやるよーってあいさつ（メールとかぶる場合は非表示にしておく）
                                _welreno.SetActive(true);
                                _welreno.SendMessage("action", gamekawazu.actionid.floorup);
                            }
                        }

                        // Announces the goal 100 units before the clear line.
                        if (!_goalannounce && _player_y >= cleardistance - 100.0f)
                        {
                            //目的地手前になったら明示してやるぅ
                            if (!_welreno.activeSelf) _welreno.SetActive(true);
                            _welreno.SendMessage("action", gamekawazu.actionid.goal);
                            _goalannounce = true;
                        }

                        checkDifficulty(_movedistance);
                    }
           
                    
                }
                // Clearing takes three frames of checks. The clear flag is set at the line,
                // sliding starts 30 units past it, and the result starts 45 units past it. Each
                // step is guarded by a flag, so it runs once.
                if (!endless && _player_y >= cleardistance)
                {
                    if (!checkConditionFlag(conditionflag.clear))
                    {
                        setConditionFlag(conditionflag.clear);
                        playercamera.setCameraAction(cameraaction.accel, -1);
                        itemmanager.cancelHelper();  //クリアしたらヘルパーは解除しておく
                        // Banks the items collected since the last floor up.
                        updateItemCount();

                        // Uses the floor at the clear line to catch a stage crossed right at the
                        // end. Here only the letter is added.
                        int _checkfloor = scenemanager.m_gametable.m_stagedist.checkFloor(_curFloor, cleardistance);
                        int gotstage = scenemanager.m_gametable.m_stagedist.getStage(_checkfloor);

                        //クリア直前でステージを跨いでた場合はメール差し込み（かわずは無視）
                        if (_stage != gotstage)
                        {
                            if (_curFloor > _maxFloor)
                            {
                                //かわずから場所ステージ変化できたよ報告
                                scenemanager.writerecord().m_letter.add(gotstage - 1);
                                scenemanager.setRecordButtonMark(true);
                            }
                            _stage = gotstage;
                        }
                    }
                    else if (!checkConditionFlag(conditionflag.clearaction) && _player_y >= cleardistance + 30.0f)
                    {
                        setConditionFlag(conditionflag.clearaction);
                        playercamera.detach();
                        m_playerroot.setState(playerstate.sliding);
                        playercharacter.eventSliding(true);
                    }
                    else if (checkConditionFlag(conditionflag.clearaction) == true && _player_y >= cleardistance + 30.0f + 15.0f)
                    {
                        m_gameseq = gameseq.clearresultstart;
                    }
                }
                break;
            case gameseq.clearresultstart:
                // Above normal speed the debug toggle runs before the results. It also flips the
                // collision debug flags again.
                if (UnityEngine.Time.timeScale > 1.0f)
                {
                    onToggleDebugSpeed();
                }
                scenemanager.setFrontBlocker(false);
                scenemanager.setScreenBlocker(false);

                playerroot.gameclear();
                itemmanager.gameclear();
                enemy.gameclear();
                map.gameclear();                

                UnityEngine.Object _prefab_cleardisplay = UnityEngine.Resources.Load("Prefabs/game/result/stageclear");
                GameObject _cleardispobj = (GameObject)UnityEngine.Object.Instantiate(_prefab_cleardisplay);
                _cleardispobj.transform.SetParent(m_canvas.transform);

                soundmanager.bgmPlay(bgmid.jingle01, false);

                m_gameseq = gameseq.clearresultwait;
                // Credits the full record distance, so experience and records reflect a cleared
                // run.
                m_pastDist = _totalDist;
                // The result dialog opens when the timer reaches 3, two seconds in, and the goal
                // voice plays when it reaches 0.
                _tmptimer = 5.0f;
                _clearvoice = false;
                break;

            case gameseq.clearresultwait:
                _tmptimer -= Time.deltaTime;
                if (_tmptimer <= 3.0f)
                {
                    UnityEngine.Object prefab = UnityEngine.Resources.Load("Prefabs/game/result/gameresult");
                    _dialog = (GameObject)UnityEngine.Object.Instantiate(prefab);
                    _dialog.transform.SetParent(m_canvas.transform);
                    _dialog.transform.GetChild(1).SendMessage("init", (int)gameresult.mode.clear);
                    m_gameseq = gameseq.clearresultdisp;
                }
                break;
            case gameseq.clearresultdisp:   //リザルト画面へいってるところ
                if (_tmptimer >= 0) _tmptimer -= Time.deltaTime;
                if (!_clearvoice && _tmptimer <= 0.0f)
                {
                    gameVoice(gamevoiceid.goal);
                    _clearvoice = true;
                }
                break;

            //　つづけてとぶか確認
            case gameseq.continuestart:
                {
                    // Opens the continue window once, then idles in continuewait; setContinue
                    // returns to play.
                    UnityEngine.Object prefab = UnityEngine.Resources.Load("Prefabs/game/ui/continuewindow");
                    _dialog = (GameObject)UnityEngine.Object.Instantiate(prefab);
                    _dialog.transform.SetParent(m_canvas.transform);
                    m_gameseq = gameseq.continuewait;
                }
                break;
            case gameseq.continuewait:
                break;
            case gameseq.resultstart:
                {
                    UnityEngine.Time.timeScale = 1;
                    m_playerroot.setResult();
                    UnityEngine.Object prefab = UnityEngine.Resources.Load("Prefabs/game/result/gameresult");
                    _dialog = (GameObject)UnityEngine.Object.Instantiate(prefab);
                    _dialog.transform.SetParent(m_canvas.transform);
                    _dialog.transform.GetChild(1).SendMessage("init", (int)gameresult.mode.end);
                    m_gameseq = gameseq.resultwait;
                }
                break;
            case gameseq.resultwait:
                break;
            case gameseq.resultend:
                {
                    // After half a second, waitGameEnd moves to the title scene.
                    _tmptimer = 0.5f;
                    m_gameseq = gameseq.resultendfall;
                    playercamera.detach();
                }
                break;
            case gameseq.resultendfall:
                waitGameEnd(sceneid.title);
                break;

            case gameseq.retrystart:
                {
                    UnityEngine.Time.timeScale = 1;
                    m_playerroot.setResult();
                    UnityEngine.Object prefab = UnityEngine.Resources.Load("Prefabs/game/result/gameresult");
                    _dialog = (GameObject)UnityEngine.Object.Instantiate(prefab);
                    _dialog.transform.SetParent(m_canvas.transform);
                    _dialog.transform.GetChild(1).SendMessage("init", (int)gameresult.mode.retry);
                    m_gameseq = gameseq.retrywait;
                }
                break;
            case gameseq.retryend:
                _tmptimer = 0.5f;
                // gameReset sets m_pastDist to -1 and clears the short-demo flag. The next line
                // sets the flag again, so the retried run starts fresh with the short demo.
                gameReset();
                gamedemo.m_isShortdemo = true;
                m_gameseq = gameseq.retryendfall;
                playercamera.detach();
                break;
            case gameseq.retryendfall:
                waitGameEnd(sceneid.game);
                break;

            case gameseq.waitadmovie:
                break;
        }

        _flickdir = flickdir.none;
    }

    void term()
    {
        playercharacter.destroy();
    }

    /// <summary>
    /// Acts on at most one input per frame, in order: vertical axis above 0.5, left, right, jump,
    /// slide. The right condition flag can bar turning or actions, and nothing is read once
    /// cleared.
    /// </summary>
    void playerInput()
    {
        if (!checkConditionFlag(conditionflag.clear))
        {
            float y = Input.GetAxis("Vertical");

            bool isRotate = !checkConditionFlag(conditionflag.disablerotate);

            // A vertical axis above 0.5 suppresses every other input for that frame.
            if (y > 0.5f) { }
            else if (isRotate && (Input.GetKeyDown(KeyCode.LeftArrow) || _flickdir == flickdir.left))
            {
                m_playerroot.onDirButton(-1);
            }
            else if (isRotate && (Input.GetKeyDown(KeyCode.RightArrow) || _flickdir == flickdir.right))
            {
                m_playerroot.onDirButton(1);
            }
            else if (!checkConditionFlag(conditionflag.disableaction))
            {
                if (Input.GetKeyDown(KeyCode.UpArrow) || _flickdir == flickdir.up)
                {
                    m_playerroot.onJump();
                }
                else if (Input.GetKeyDown(KeyCode.DownArrow) || _flickdir == flickdir.down)
                {
                    m_playerroot.onSliding();
                }
            }
        }
    }

    bool updateStartDemo()
    {
        bool _isEnd = false;

        return (_isEnd);
    }

    /// <summary>
    /// Counts down by real time, then changes scene once and moves to the end state.
    /// </summary>
    void waitGameEnd(sceneid sid)
    {
        _tmptimer -= Time.deltaTime;
        if (_tmptimer <= 0.0f)
        {
            scenemanager.changeScene(sid, 1f);
            m_gameseq = gameseq.end;
        }
    }

    /// <summary>
    /// Moves the per-floor counts of UI parameters 0..2 into stock items, run totals and
    /// bookkeeping totals, then zeroes them. The enum orders stockitemid.coin + i, uiparameterid i
    /// and bookkeepingid.totalcoin + i line up by index.
    /// </summary>
    void updateItemCount()
    {
        for (int i = 0; i < 3; i++)
        {
            stockitemid sitem = stockitemid.coin + i;
            uiparameterid pit = (uiparameterid)i;
            uiparameter upm = ui.getParameter(pit);
            int count = (int)upm.get();
            scenemanager.writerecord().m_stockitem.addValue(sitem, count);
            upm.set(0);
            m_itemtotalcount[i] += count;
            scenemanager.writerecord().m_bookkeeping.addValue((int)bookkeepingid.totalcoin + i, count);
        }
    }

    /// <summary>
    /// Difficulty 0 at distance 2000: 600 &lt; 2000 gives 1. The loop then finds 1600 &lt; 2000 and
    /// gives 2. It breaks at 2500. The comparisons are strict, so exactly 600 does not raise it.
    /// The cap is Length - 1.
    /// </summary>
    void checkDifficulty(double currentdist)
    {
        if (m_difficulty < _difficultyTable.Length - 1)
        {
            double _checkdist = _difficultyTable[m_difficulty] * 100;
            if (_checkdist > 0 && _checkdist < currentdist)
            {
                m_difficulty++;
                int from = m_difficulty;
                for (int i = from; i < _difficultyTable.Length; i++)
                {
                    _checkdist = _difficultyTable[i] * 100;
                    if (_checkdist > 0 && currentdist > _checkdist)
                    {
                        if (m_difficulty < _difficultyTable.Length - 1) m_difficulty++;
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
    }

    void OnTouch()
    {
    }

    /// <summary>
    /// The flick handlers only record a direction; playerInput acts on it that same frame.
    /// </summary>
    void onFlickUp() { _flickdir = flickdir.up; }
    void onFlickLeft() { _flickdir = flickdir.left; }
    void onFlickRight() { _flickdir = flickdir.right; }
    void onFlickDown() { _flickdir = flickdir.down; }

    /// <summary>
    /// Toggles both collision debug flags together, keyed on the enemy one, and updates the label.
    /// </summary>
    public void OnToggleDebugCollision()
    {
        string switchString;
        if (checkConditionFlag(conditionflag.dbgenemyhitoff))
        {
            unsetConditionFlag(conditionflag.dbgenemyhitoff);
            unsetConditionFlag(conditionflag.dbgmaphitoff);
            switchString = "オン";
        }
        else
        {
            setConditionFlag(conditionflag.dbgenemyhitoff);
            setConditionFlag(conditionflag.dbgmaphitoff);
            switchString = "オフ";
        }

        GameObject.Find("collisiontext").GetComponent<Text>().text = "ヒット判定" + switchString;
    }

    /// <summary>
    /// Shows the pause screen and swaps the icon to match the new pause state.
    /// </summary>
    public void onTogglePause()
    {
        scenemanager.TogglePause(false);
        _pausescreen.SetActive(scenemanager.m_pause);
        _pauseimage.sprite = (scenemanager.m_pause ? pauseicon[0] : pauseicon[1]);
    }

    /// <summary>
    /// Collision is toggled along with speed. Below 20 the speed goes to 20, otherwise to 1.
    /// </summary>
    public void onToggleDebugSpeed()
    {
        OnToggleDebugCollision();
        UnityEngine.Time.timeScale = UnityEngine.Time.timeScale < 20 ? 20 : 1;
    }

    /// <summary>
    /// Resumes play after a continue. The single-flight offset moves up to the current distance,
    /// and run item totals restart.
    /// </summary>
    public static void setContinue()
    {
        m_gameseq = gameseq.play;
        m_playerroot.setContinue();
        soundmanager.bgmRestart();
        setOnetimeDistOffset();
        for (int i = 0; i < 3; i++)
        {
            //集計を一回もどしておく
            m_itemtotalcount[i] = 0;
        }
        _flickdir = flickdir.none;
        UnityEngine.Time.timeScale = 1.0f;
    }

    public static void setResult()
    {
        m_gameseq = gameseq.play;
    }
    // フラグ操作関数
    public static void letConditionFlag(conditionflag flags)
    {
        _conditionflag = flags;
    }

    public static void setConditionFlag(conditionflag flags)
    {
        _conditionflag |= flags;
    }

    public static bool checkConditionFlag(conditionflag flags)
    {
        // True when any of the given bits is set, not only when all are.
        return ((_conditionflag & flags) != conditionflag.null0);
    }

    public static void unsetConditionFlag(conditionflag flags)
    {
        _conditionflag &= ~flags;
    }

    public static Vector3 getLinePos(int line, float y, float r_add = 0f, float rot_margin = 0.0f)
    {
        line = line - 1;
        float l_angle = PLAYERMOVEANGLE * line;
        r_add += MAPFACEDIST;
        float angle = UnityEngine.Random.Range(l_angle - rot_margin, l_angle + rot_margin) * Mathf.Deg2Rad;

        return new Vector3(Mathf.Sin(angle) * r_add, y, -Mathf.Cos(angle) * r_add + 5.8f);
    }

    public static void addItemCount(uiparameterid uid, int count)
    {
        uiparameter p = ui.getParameter(uid);
        p.add(count);
    }

    // ゲームクリア時に呼ぶ
    public static void gameclear()
    {
        scenemanager.changeScene(sceneid.taro, 1f);
        m_gameseq = gameseq.end;
    }

    //ステージ背景を表示する（ゲームシーンの背景色を消しておく）
    //引数は背景を指定する為のID値（呼び出し側は値を作っておく必要あり）
    // idが-1の場合はプレイヤーの到達距離からステージを設定
    // 0 : streetday
    // 1 : streetnight
    // 2 : beachday
    // 3 : beachnight
    public static void setStageEnvironment(int envid)
    {
        if (envid < 0)
        {
            // Maps the save slot 0..3 to backgrounds 1, 2, 3, 0.
            int[] _streetenvlist = new int[] { 1, 2, 3, 0 };
            int fitFloor = (int)scenemanager.readrecord().m_bookkeeping.getValue((int)bookkeepingid.maxfloor);
            // Beyond floor 770 the final background, 4, is always used.
            if (fitFloor > 770)
            {
                //最終ステージ
                envid = 4;
            }
            else
            {
                //最後に取得したフロアから算出する
                int savefloor = 0;
                int saveenvid = 0;
                scenemanager.readrecord().m_gamesetting.getstartinfo(ref savefloor, ref saveenvid);

                //フロアを更新したらセーブ情報を更新する
                if (savefloor / 7 < fitFloor / 7)
                {
                    saveenvid = (saveenvid + 1) % 8;
                    savefloor = fitFloor;
                    scenemanager.writerecord().m_gamesetting.setstartinfo(savefloor, saveenvid);
                }

                // Slot 4 picks background 5; the other slots of 0..7 use the list by slot mod 4,
                // so slot 6 gives 3.
                envid = saveenvid == 4 ? 5 : _streetenvlist[saveenvid % 4];


            }


        }

        // envid 5 loads stageenv05. A missing prefab leaves the scene unchanged.
        string _s_prefab = string.Format("Prefabs/game/stageenv/stageenv{0:D2}", envid);
        UnityEngine.Object _prefab = UnityEngine.Resources.Load(_s_prefab);
        if (_prefab != null)
        {
            GameObject _obj = (GameObject)Instantiate(_prefab);
            stageenvironment _setting = _obj.GetComponent<stageenvironment>();

            _obj.transform.SetParent(GameObject.Find("lights").transform);

            if (_setting.skybox != null)
            {
                GameObject _camera = GameObject.Find("Main Camera");
                _camera.SendMessage("setSkybox", _setting.skybox);
            }

            if (_obj.transform.childCount > 0)
            {
                // The first child moves under playerroot so it follows the player.
                _obj.transform.GetChild(0).SetParent(GameObject.Find("playerroot").transform);
            }
        }
    }

    //ブロック番号がクリア地点よりマイナスの値だったら生成しない
    public static bool checkClearBlock(int blockno, int subblock = 10)
    {
        // With m_clearBlock 273 and the default subblock 10, blocks 263 and up return true.
        return (m_clearBlock - subblock <= blockno);
    }

    /// <summary>
    /// Makes the next init a fresh start from distance 0 with empty item totals.
    /// </summary>
    public static void gameReset()
    {
        m_pastDist = -1;
        _curFloor = -1;
        for (int i = 0; i < 3; i++)
        {
            //集計を一回もどしておく
            m_itemtotalcount[i] = 0;
        }

        gamedemo.m_isShortdemo = false;
    }

    public static void gameVoice(gamevoiceid id)
    {
        int _voiceid = 0;
        switch (id)
        {
            case gamevoiceid.dead:
                // Picks one of three consecutive death voices starting at s_dead1.
                _voiceid = UnityEngine.Random.Range(0, 3) + (int)voiceid.s_dead1;
                break;
            case gamevoiceid.fever:
                _voiceid = (int)voiceid.s_fever;
                break;
            case gamevoiceid.goal:
                _voiceid = (int)voiceid.s_goal;
                break;
            case gamevoiceid.levelup:
                _voiceid = (int)voiceid.s_levelup;
                break;
        }

        // The kanikama character uses voices 6 places further along voiceid.
        if (scenemanager.readrecord().m_gamesetting.characterid == (int)playerid.kanikama) _voiceid += 6;
        soundmanager.voicePlay((voiceid)_voiceid);
    }

    /// <summary>
    /// Adds the distance gained since the last getExp as experience and to total distance. It
    /// returns how many levels were gained, 0 when none.
    /// </summary>
    public static int addExp()
    {
        long exp = getExp();
        int _prevlevel = scenemanager.readrecord().m_gamesetting.level;
        scenemanager.writerecord().m_gamesetting.exp += exp;
        scenemanager.writerecord().m_bookkeeping.addValue((int)bookkeepingid.totaldistance, exp);
        int _level = scenemanager.m_gametable.m_level.check(_prevlevel, scenemanager.writerecord().m_gamesetting.exp);

        if (_prevlevel < _level)
        {
            scenemanager.writerecord().m_gamesetting.level = _level;
        }

        return (_level - _prevlevel);
    }

    public static void setOnetimeDistOffset()
    {
        // Only moves forward, so repeated continues never shrink the measured start.
        if (_oneshotoffset < (long)m_pastDist)
        {
            _oneshotoffset = (long)m_pastDist;
        }
    }

    public static long getOnetimeDistance()
    {
        // With m_pastDist 1500 and offset 1200 this is 300; it never goes below 0.
        long _ondist = (long)m_pastDist - _oneshotoffset;

        if (_ondist < 0)
        {
            _ondist = 0;
        }
        return (_ondist);
    }

    public static long getExp()
    {
        // Consumes the gain: past 2000 and offset 1500 return 500 and move the offset to 2000, so
        // the next call starts from there.
        long exp = (long)(m_pastDist - _expoffset);

        if (exp < 0) { exp = 0; }
        if (m_pastDist > _expoffset) { _expoffset = m_pastDist; }

        return (exp);
    }
    public static void backWelreno()
    {
        if (_welreno.activeSelf)
        {
            _welreno.SendMessage("forceout");
        }
    }

    // あがる難易度の最大値を参照したいだけ
    public static int getDifficultyMax()
    {
        return (_difficultyTable.Length - 1);
    }

    public static void commitResult()
    {
        long distance = (long)m_pastDist;
        // Each record is only raised, never lowered.
        if (scenemanager.readrecord().m_bookkeeping.getValue((int)bookkeepingid.maxdistance) < distance)
        {
            scenemanager.writerecord().m_bookkeeping.setValue((int)bookkeepingid.maxdistance, distance);
        }

        if (scenemanager.readrecord().m_bookkeeping.getValue((int)bookkeepingid.coin) < m_itemtotalcount[0])
        {
            scenemanager.writerecord().m_bookkeeping.setValue((int)bookkeepingid.coin, m_itemtotalcount[0]);
        }
        if (scenemanager.readrecord().m_bookkeeping.getValue((int)bookkeepingid.mana) < m_itemtotalcount[1])
        {
            scenemanager.writerecord().m_bookkeeping.setValue((int)bookkeepingid.mana, m_itemtotalcount[1]);
        }
        if (scenemanager.readrecord().m_bookkeeping.getValue((int)bookkeepingid.egg) < m_itemtotalcount[2])
        {
            scenemanager.writerecord().m_bookkeeping.setValue((int)bookkeepingid.egg, m_itemtotalcount[2]);
        }

        //最大記録となるフロア到達とステージクリア（かわずの表示）
        if (_curFloor > _maxFloor)
        {
            // Caps the saved best floor at the last floor of the last stage, (getStageMax + 1) *
            // FLOORNUM - 1.
            int maxfloorno = (scenemanager.m_gametable.m_stagedist.getStageMax() + 1) * stagedistance.FLOORNUM - 1;
            if (_curFloor > maxfloorno)
            {
                _curFloor = maxfloorno;
            }
            scenemanager.writerecord().m_bookkeeping.setValue((int)bookkeepingid.maxfloor, _curFloor);
        }

        long _onedist = getOnetimeDistance();
        if (_onedist > scenemanager.readrecord().m_bookkeeping.getValue((int)bookkeepingid.onetimedistance))
        {
            scenemanager.writerecord().m_bookkeeping.setValue((int)bookkeepingid.onetimedistance, _onedist);
        }
    }

    /// <summary>
    /// Replaces list with one ArrayList per difficulty. Barricade bits 0-1 give 0 and 1, map bits
    /// 2-3 give 2 and 3, and enemy bits 4-8 are shifted to 0-4. An entry with bits 0 and 4 gives
    /// barricade [0], map [] and enemy [0].
    /// </summary>
    public static void createLevelTable(levelelements elm, ref List<ArrayList> list)
    {
        list = new List<ArrayList>();
        for (int d = 0; d < _LevelTable.Length; d++)
        {
            list.Add(new ArrayList());

            switch (elm)
            {
                case levelelements.barricade:       //障害物
                    for (int i = 0; i < 2; i++)
                    {
                        if ((_LevelTable[d] & (levelobject)(1 << i)) != levelobject.null0)
                        {
                            list[d].Add(i);
                        }
                    }
                    break;
                case levelelements.map:             //マップ
                    for (int i = 2; i <= 3; i++)
                    {
                        if ((_LevelTable[d] & (levelobject)(1 << i)) != levelobject.null0)
                        {
                            list[d].Add(i);
                        }
                    }
                    break;
                case levelelements.enemy:           //敵
                    for (int i = 4; i <= 8; i++)
                    {
                        if ((_LevelTable[d] & (levelobject)(1 << i)) != levelobject.null0)
                        {
                            list[d].Add(i - 4);
                        }
                    }
                    break;                

            }
        }
    }


    public static bool checkLevelTable(levelobject flag)
    {
        // Tests the flags against the entry for the current difficulty; any matching bit gives
        // true.
        return (((_LevelTable[m_difficulty]) & (flag)) != levelobject.null0);
    }
}
