/*
 * Shows a mail icon that bobs with a looping ping-pong tween. On the first frame the save record
 * is readable, it works out the mail status from the letters and picks the matching sprite. It
 * then clears the tombo bookkeeping init flag. Clicking the icon plays a sound and changes to the
 * letter scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class tombo : MonoBehaviour
{
    public Sprite pat_nomail;
    public Sprite pat_getmail;
    public Sprite pat_readall;

    private Image _bodyimage;

    /// <summary>
    /// Starts as getmail until check runs.
    /// </summary>
    mailstatus _mailstatus = mailstatus.getmail;

    // Use this for initialization
    void Start ()
    {
	    iTween.MoveAdd(this.gameObject,iTween.Hash("x", -1.0F, "y", -5.0F, "time", 1.0F,"islocal",true, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutSine));
    }
	
	// Update is called once per frame
	void Update ()
    {
        // A null image means setup has not run yet, so the block runs once, after the record
        // loads.
        if (_bodyimage == null && scenemanager.readrecord() != null)
        {
            _bodyimage = this.gameObject.transform.GetChild(1).gameObject.GetComponent<Image>();
            check();
            setImage();
            scenemanager.unsetInitFlag((int)bookkeepinginit.tombo);
        }
	}

    public mailstatus check()
    {
        // A new letter takes precedence; otherwise, owning no letters at all gives nomail.
        if (scenemanager.readrecord().m_letter.checkNewLetter())
        {
            _mailstatus = mailstatus.getmail;
        }
        else if (scenemanager.readrecord().m_letter.getOwnnum() == 0)
        {
            _mailstatus = mailstatus.nomail;
        }
        else
        {
            _mailstatus = mailstatus.readall;
        }
        return _mailstatus;
    }

    public void setImage()
    {
        // nomail is the fallback for any status the switch does not match.
        Sprite sp = pat_nomail;
        switch (_mailstatus)
        {
            case mailstatus.getmail:
                sp = pat_getmail;
                break;

            case mailstatus.readall:
                sp = pat_readall;
                break;
        }
        _bodyimage.sprite = sp;
    }
    //－－－－－－－－－－－－－－－－
    // OnClick
    //－－－－－－－－－－－－－－－－
    public void onClick()
    {
        soundmanager.systemsePlay(systemseid.ok, soundchannelid.oneshot);
        scenemanager.changeScene(sceneid.letter, 0.5F);
    }
}
