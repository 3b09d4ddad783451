/*
 * Gives static access to the player character. create instantiates the character prefab chosen by
 * the saved game setting and keeps its object and Animator in statics, which the static state,
 * pause and readiness methods use. Animation events on the character call onJumpAnimEnd and
 * onSlidingAnimEnd. These run delegates chosen beforehand by eventJump and eventSliding: either a
 * demo step or a handler on the player root.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using XInputDotNetPure;

[RequireComponent(typeof(Animator))]

public class playercharacter : MonoBehaviour
{
    Transform motionroot;
    public delegate void animFunc();
    static private animFunc _jumpfunc;
    static private animFunc _slidingfunc;
    private animFunc _customFunc;

    public static GameObject m_gameObject = null;
    static private Animator _anim = null;

    private Cloth _cloth;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (_cloth != null)
        {
        }
    }
    
    void OnDestroy()
    {
        _anim = null;
        _jumpfunc = null;
        _slidingfunc = null;
        m_gameObject = null;
    }

    // アニメ
    void playAnim(playerstate state)
    {   // メモ：アニメ終了後にステートを通常に戻す処理を入れたかったができなかった。
        // The Animator's integer parameter state and the played state name both come from
        // playerstate, so Animator state names must match the enum names.
        _anim.SetInteger("state", (int)state);
        _anim.Play(Enum.GetName(typeof(playerstate), (int)state));
    }

    // アニメ
    void playAnim2(playerstate state)
    {   // メモ：アニメ終了後にステートを通常に戻す処理を入れたかったができなかった。
        Animator anm = GetComponent<Animator>();
        string str = Enum.GetName(typeof(playerstate), (int)state);
        anm.SetInteger("state", (int)state);
        anm.Play(str);
    }

    void onJumpAnimEnd()
    {
        // eventJump must have been called before this event fires, or the delegate is null.
        _jumpfunc();
    }

    void onSlidingAnimEnd()
    {
        _slidingfunc();
    }

    // デモアニメ終了
    void onStartDemoAnimEnd()
    {
        gamedemo.nextstep();
    }

    // 落ちる動作終了
    void deadAction()
    {
        // Moves down and back over one second in local space, after which onDeadAction pauses the
        // scene and sets the continue sequence.
        iTween.MoveTo(gameObject, iTween.Hash("z", -1.5f, "y", -3f, "easetype", iTween.EaseType.linear, "islocal", true, "time", 1.0f, "oncomplete", "onDeadAction"));
    }

    // 落ちる動作終了
    void onDeadAction()
    {
        scenemanager.pause(true);
        gamemanager.m_gameseq = gameseq.continuestart;
    }

    // クロス制御
    void setCloth(bool sw)
    {
        if (sw)
        {
            // The Cloth is looked up at a fixed child path: the third child of the second child.
            _cloth = transform.GetChild(1).GetChild(2).GetComponent<Cloth>();
        }
        else
        {
            _cloth = null;
        }
    }

    void setExternalPower(Vector3 vec)
    {
        if (_cloth != null)
        {
            _cloth.externalAcceleration = vec;
        }
    }

    // generate-前
    public static void eventJump(bool sw)
    {
        if (sw)
        {
            // true routes the jump end to the demo's next step and false to the player root's
            // onJumpEnd; the player root is read when this is called.
            _jumpfunc = gamedemo.nextstep;
        }
        else
        {
            _jumpfunc = gamemanager.m_playerroot.onJumpEnd;
        }
    }
    
    // generate-前
    public static void eventSliding(bool sw)
    {
        if (sw)
        {
            _slidingfunc = gamemanager.m_playerroot.onClearSlidingEnd;
        }
        else
        {
            _slidingfunc = gamemanager.m_playerroot.onSlidingEnd;
        }
    }

    public static bool isReady()
    {
        return _anim != null;
    }
    
    // プレイヤー状態切り替え
    public static playerstate getAnimState()
    {
        return (playerstate)_anim.GetInteger("state");
    }

    public static void setAnimState(playerstate stateid)
    {
        _anim.SetInteger("state", (int)stateid);
    }

    // アニメポーズ
    public static void setAnimPause(bool sw)
    {
        // A speed of 0 freezes the Animator, and 1 restores normal speed.
        _anim.speed = (sw ? 0f : 1f);
    }

    public static GameObject create()
    {
        GameObject player = null;
        // Without a saved record nothing is created, null is returned and the statics keep their
        // values.
        if (scenemanager.readrecord() != null)
        {
            string filename = Enum.GetName(typeof(playerid), scenemanager.readrecord().m_gamesetting.characterid);

            // The prefab path is Prefabs/character/ followed by the playerid name of the recorded
            // character id.
            player = Instantiate(Resources.Load("Prefabs/character/" + filename)) as GameObject;
            _anim = player.GetComponent<Animator>();
            m_gameObject = player;
        }
        return player;
    }

    public static void destroy()
    {
        if (m_gameObject != null)
        {
            Destroy(m_gameObject);
            // Clearing _anim makes isReady return false until the next create.
            m_gameObject = null;
            _anim = null;
        }
    }
}
