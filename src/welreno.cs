/*
 * Runs a floating character with a speech balloon. Start finds the message, fukidashi, kawazutext,
 * clowd and face children, starts looping pulse and bob tweens, and hides the message. message
 * shows non-empty text and replays the face animation, or hides the balloon for an empty string;
 * an auto-close time counts down in Update and then hides it the same way. onClick forwards to the
 * delegate set by setClickFunc.
 */
using UnityEngine;
using UnityEngine.UI;

public class welreno : MonoBehaviour {
	public delegate void welrenoFunc();
	public welrenoFunc onClickFunc;
	private Text  _text;
	private GameObject _fukidashi;
	private GameObject _messageobj;
	private GameObject _body;
	public Sprite[] _bodyimage;
	private Animator _anim;
	private float _autoclosetime;

	// Use this for initialization
	void Start () {
		_messageobj = transform.FindChild("message").gameObject;		
		GameObject obj = _messageobj.transform.FindChild("fukidashi").gameObject;
		iTween.ScaleTo(obj, iTween.Hash(
			"x",1.05f,"y",1.05f,"time",1.0f,
			"looptype",iTween.LoopType.pingPong,
			"easetype",iTween.EaseType.easeInOutSine));
		_text = _messageobj.transform.FindChild("kawazutext").GetComponent<Text>();
		_messageobj.SetActive(false);

		obj = transform.FindChild("clowd").gameObject;
		iTween.MoveTo(obj, iTween.Hash(
			"y",-53.0f,"time",2.0f,
			"islocal",true,
			"looptype",iTween.LoopType.pingPong,
			"easetype",iTween.EaseType.easeInOutSine));
		_body = obj.transform.FindChild("face").gameObject;
		_anim = _body.GetComponent<Animator>();
		
		_autoclosetime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(_autoclosetime > 0){
			_autoclosetime -= Time.deltaTime;
			if(_autoclosetime <= 0){
				_autoclosetime = 0;
				message(string.Empty);
			}
		}
	}

	public void message(string text)
	{
		// Until Start has found the message object the call does nothing, and isReady reports
		// whether it has.
		if(_messageobj != null){
			if(text != string.Empty){
				_anim.Play("welreno",0,0.0f);
				if(!_messageobj.activeSelf){
					_messageobj.SetActive(true);
				}
				_text.text = text;
			}else{
				_messageobj.SetActive(false);
			}
		}
	}

	public void onClick()
	{
		if(onClickFunc != null){
			onClickFunc();
		}
	}

	public void setClickFunc(welrenoFunc func)
	{
		onClickFunc = func;
	}

	public void setAutoCloseTime(float time)
	{
		_autoclosetime = time;
	}

	public bool isReady()
	{
		return (_messageobj != null);
	}

}
