/*
 * Moves the camera between preset poses, one per camera action, each made of a local y, a local z,
 * an x rotation and a duration set in the Inspector fields. cameraAction picks the pose for a
 * requested action, stops any running tweens and starts iTween move and rotate tweens. It records
 * the action in the static _nowaction until the tween's completion callback clears it. Static
 * wrappers reach the single instance through _body, set in Start, which also places the camera for
 * the short or full start demo and turns on gray fog. onChangeView cycles through the accel views
 * and shows the view number.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using XInputDotNetPure;

public class playercamera : MonoBehaviour
{
    // 先頭打ち出し
    public float camera1_y = -4.0f;
    public float camera1_z = -4.0f;
    public float camera1_rot = 304.0f;
    /// <summary>
    /// Field of view for the accel view; accel2 uses fieldofview2 and every other action uses 60.
    /// </summary>
    public int fieldofview1 = 60;

    // 地滑り
    public float sliding_y = -2.0f;
    public float sliding_z = -1.0f;
    public float sliding_rot = 300.0f;
    public int fieldofview2 = 60;
      
    // カメラワープ用
    public float camerawarp_y = -4.0f;
    public float camerawarp_z = -4.0f;
    public float camerawarp_rot = 300.0f;
    public float camerawarp_time = 0.25f;

    // ジャンプ用
    public float camerajump_y = -4.0f;
    public float camerajump_z = -4.0f;
    public float camerajump_rot = 300.0f;
    public float camerajump_time = 0.25f;

    // スタート用
    public float camerastartdemo1_y = -11.5f;
    public float camerastartdemo1_z = -22.0f;
    public float camerastartdemo1_rot = 10.0f;
    public float camerastartdemo1_time;
    public float camerastartdemo2_y = -12.0f;
    public float camerastartdemo2_z = -12.0f;
    public float camerastartdemo2_rot = 26.0f;
    public float camerastartdemo2_time = 1.0f;
    public float camerastartdemo3_y = -7.0f;
    public float camerastartdemo3_z = -2.0f;
    public float camerastartdemo3_rot = 302.0f;
    public float camerastartdemo3_time = 1.0f;
    public float camerastartdemo4_y = -3.0f;
    public float camerastartdemo4_z = -12.0f;
    public float camerastartdemo4_rot = 26.0f;
    public float camerastartdemo4_time = 1.0f;
    public float camerastartdemo5_y = -3.0f;
    public float camerastartdemo5_z = -12.0f;
    public float camerastartdemo5_rot = 26.0f;
    public float camerastartdemo5_time = 1.0f;

    // CGムービー終了後カメラ
    public float cameranextstage_y = -44.0f;
    public float cameranextstage_z = -4.0f;
    public float cameranextstage_rot = 304.0f;
    public float cameranextstage_time = 1.0f;

    // フォグ
    public float fogDensity = 0.01f;

    // staticシングルトン変数
    private static playercamera _body = null;

    /// <summary>
    /// Last action that started a tween; onChangeView cycles from it.
    /// </summary>
    private cameraaction _lastaction;      //!< 最後に行われた挙動
    private Transform _targettrs;

    /// <summary>
    /// Static so that getCameraAction can read it; while it equals a requested action, cameraAction
    /// does nothing.
    /// </summary>
    private static cameraaction _nowaction;		//!< 現在の挙動


	// Use this for initialization
	void Start ()
    {
        _nowaction = cameraaction.none;
        _body = this;

        _targettrs = null;

        _lastaction = cameraaction.none;
        
        // カメラの向きを決める
        if (gamedemo.m_isShortdemo)
        {
            // 短縮デモの場合、カメラ位置をちょうどいい感じのとこに
            transform.position = new Vector3(0,cameranextstage_y, cameranextstage_z);
            transform.eulerAngles = new Vector3(cameranextstage_rot, 0, 0);
            
        }
        else
        {
            // スタートデモ用カメラ位置調整
            transform.position = new Vector3(0, camerastartdemo1_y - 45.0f, camerastartdemo1_z);
            // This is the same pose as the startdemo1 action, so the first demo step starts where
            // the camera already is.
            transform.eulerAngles = new Vector3(camerastartdemo1_rot, 0, 0);
        }

        // フォグ用スクリプト
        RenderSettings.fog = true;
        RenderSettings.fogColor = Color.gray;
        // Fog density comes from the Inspector value, 0.01 by default.
        RenderSettings.fogDensity = fogDensity;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (_targettrs != null)
        {
            // When a target is set, the camera turns toward it every frame.
            transform.LookAt(_targettrs);
        }
    }

    void OnDestroy()
    {
        _body = null;
    }

    // スタートデモが終わったときにトリガー
    public void cameraend()
    {
        // Named as the iTween oncomplete callback in cameraAction; clearing _nowaction lets the
        // same action be requested again.
        _nowaction = cameraaction.none;
    }

    // 詰まったときにトリガー
    public void camerabadend()
    {
        _nowaction = cameraaction.none;
    }

    public bool cameraAction(cameraaction act, float time=-1)
    {
        bool bResult = false;
        float rotX = 0.0f;
        float posY = 0.0f;
        float posZ = 0.0f;
        float speed = 0.0f;
        bool rotflag = false;
        bool justrot = false;
        // Name of the method iTween calls when the move tween completes.
        string funcname = "cameraend";
        int field = 60;

        Camera cam = gameObject.GetComponent<Camera>();
        
        // 通常のカメラアクション  
        if(act != _nowaction)
        {
            // 通常アクション
            switch (act)
            {
                // 初回起動時アクション
                case cameraaction.start:
                    rotX = 350.0f;
                    posY = camera1_y;
                    posZ = -10.5f;
                    // A negative time means the caller gave none, so start, accel and fall use
                    // their own defaults; the other actions always use their fixed or Inspector
                    // times.
                    if (time < 0.0f) { time = 0.6f; }
                    break;

                // 先頭うちだし後アクション
                case cameraaction.accel:
                    rotX = camera1_rot;
                    posY = camera1_y;
                    posZ = camera1_z;
                    field = fieldofview1;
                    if (time < 0.0f) { time = 0.8f; }
                    break;

                // 捕まりアクション
                case cameraaction.accel2:
                    rotX = sliding_rot;
                    posY = sliding_y;
                    posZ = sliding_z;
                    field = fieldofview2;
                    time = 0.8f;
                    break;

                // ジャンプアクション
                case cameraaction.jump:
                    posY = camerajump_y;
                    posZ = camerajump_z;
                    rotX = camerajump_rot;
                    time = camerajump_time;
                    break;

                // カメラワープアクション
                case cameraaction.warp:
                    posY = camerawarp_y;
                    posZ = camerawarp_z;
                    rotX = camerawarp_rot;
                    time = camerawarp_time;
                    break;

                // 落下アクション
                case cameraaction.fall:
                    rotX = 350.0f;
                    posY = -1.0f;
                    posZ = -10.5f;
                    if (time < 0.0f) { time = 0.4f; }
                    break;
                    
                // 死んだアクション
                case cameraaction.dead:
                    time = 1.0f;
                    posY = -6.0f;
                    posZ = -5.0f;
                    rotX = 320.0f;
                    _nowaction = act;
                    break;

                // 滑りアクション
                case cameraaction.sliding:
                    posY = sliding_y;
                    posZ = sliding_z;
                    rotX = sliding_rot;
                    time = 0.2f;
                    break;

                // スタートデモ1アクション (スタート表示する部分の真上から真下まで)
                case cameraaction.startdemo1:
                    posY = camerastartdemo1_y - 45.0f;
                    posZ = camerastartdemo1_z;
                    rotX = camerastartdemo1_rot;
                    // A zero time makes the tween finish at once, placing the camera on the start
                    // demo pose.
                    time = 0.0f;
                    break;
                // スタートデモ2アクション (BGM再生)
                case cameraaction.startdemo2:
                    posY = camerastartdemo2_y - 45.0f;
                    posZ = camerastartdemo2_z;
                    rotX = camerastartdemo2_rot;
                    time = camerastartdemo2_time;
                    break;
                // スタートデモ3アクション (回す)
                case cameraaction.startdemo3:
                    posY = camerastartdemo3_y - 45.0f;
                    posZ = camerastartdemo3_z;
                    rotX = camerastartdemo3_rot;
                    time = camerastartdemo3_time;
                    break;
                case cameraaction.startdemo4:
                    posY = camerastartdemo4_y;
                    posZ = camerastartdemo4_z;
                    rotX = camerastartdemo4_rot;
                    time = camerastartdemo4_time;
                    break;
                case cameraaction.startdemo5:
                    posY = camerastartdemo5_y - 45.0f;
                    posZ = camerastartdemo5_z;
                    rotX = camerastartdemo5_rot;
                    time = camerastartdemo5_time;
                    break;
                // CGムービー後の地下アクション
                case cameraaction.nextstart:
                    posY = cameranextstage_y;
                    posZ = cameranextstage_z;
                    rotX = cameranextstage_rot;
                    time = cameranextstage_time;
                    break;
                // Unlisted actions keep the caller's time and a zero pose; with the default of -1
                // nothing moves and false is returned.
                default:
                    break;
            }
            

            // The camera changes only when a duration was set, and old tweens are stopped first so
            // the new ones do not compete with them.
            if (time >= 0.0f || speed > 0.0f)
            {
                iTween.Stop(gameObject);
                
                if (speed > 0)
                {
                    if (rotflag)
                    {
                        iTween.RotateTo(gameObject, iTween.Hash("x", rotX, "islocal", true, "speed", speed, "oncomplete", funcname, "easetype", iTween.EaseType.linear));
                    }
                    else if (!justrot)
                    {
                        iTween.RotateTo(gameObject, iTween.Hash("x", rotX, "islocal", true, "speed", speed, "easetype", iTween.EaseType.linear));
                    }

                    if (!rotflag)
                    {
                        iTween.MoveTo(gameObject, iTween.Hash("y", posY, "z", posZ, "islocal", true, "speed", speed, "oncomplete", "easetype", iTween.EaseType.linear, funcname));
                    }
                }
                else
                {
                    // With rotflag false, the rotation tween runs without a callback and the move
                    // tween calls funcname when it ends, which clears _nowaction.
                    if (rotflag)
                    {
                        iTween.RotateTo(gameObject, iTween.Hash("x", rotX, "islocal", true, "time", time, "oncomplete", funcname, "easetype", iTween.EaseType.linear));
                    }
                    else if (!justrot)
                    {
                        iTween.RotateTo(gameObject, iTween.Hash("x", rotX, "islocal", true, "time", time, "easetype", iTween.EaseType.linear));
                    }

                    if (!rotflag)
                    {
                        iTween.MoveTo(gameObject, iTween.Hash("y", posY, "z", posZ, "islocal", true, "time", time, "oncomplete", funcname, "easetype", iTween.EaseType.linear));
                    }
                }

                // The field of view changes at once rather than by tween.
                if (field != cam.fieldOfView)
                {
                    cam.fieldOfView = field;
                }
                _nowaction = act;
                _lastaction = act;
                bResult = true;
            }
        }
        return bResult;
    }

    public void onChangeView()
    {
        // Acts only after an action in the accel range; each call steps to the next action up to
        // accel2, then wraps to accel, using a 3-second tween.
        if (_lastaction >= cameraaction.accel && _lastaction <= cameraaction.accel2)
        {
            int action = (int)_lastaction;
            if(++action > (int)cameraaction.accel2)
            {
                action = (int)cameraaction.accel;
            }
            cameraAction((cameraaction)action, 3);
            // Shows the view number counted from accel, so one step past accel shows 視点2; an
            // object named viewmodetext must exist.
            GameObject.Find("viewmodetext").GetComponent<Text>().text = "カメラ切り替え\n視点" + (1 + action - (int)cameraaction.accel).ToString();
        }
    }

    public void setSkybox(Material skybox)
    {
        RenderSettings.skybox = skybox;
    }

    public static cameraaction getCameraAction()
    {
        return  _nowaction;
    }

    public static bool setCameraAction(cameraaction act, float time = -1)
    {
        // The static wrappers go through _body, so they need this component's Start to have run
        // and its object to still exist.
        return _body.cameraAction(act, time);
    }

    // Rollingではなくheritageまで変更
    public static void detach()
    {
        // Tweens run in local space, so they are stopped before the parent is removed.
        iTween.Stop(_body.gameObject);
        _body.transform.SetParent(null);
    }
    
    // Rollingではなくheritageまで変更
    public static void attach(Transform parenttrs)
    {
        // SetParent with a single argument keeps the camera's world position and changes its local
        // one.
        _body.transform.SetParent(parenttrs);
    }
}
