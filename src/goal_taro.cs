/*
 * Animates a talking character. Its "taro_cloud" child bobs 5 units on local y in a loop. message,
 * which is called by name through SendMessage, shows the hidden window, sets its text and triggers
 * the talk and smile animations.
 */
using UnityEngine;

public class goal_taro : MonoBehaviour
{
	Animator _mouthanim;
	Animator _eyeanim;
	GameObject _msg;
	messagewindow msgscript;
	bool _growth;
	GameObject _sceneobj;
	GameObject _messageobj;
	UnityEngine.UI.Text _text;
	
	// Use this for initialization
	void Start ()
	{
		Transform anim;
		// Child 1 holds the face: its child 0 drives the mouth and its child 1 drives the eyes.
		anim = transform.GetChild(1);
		_mouthanim = anim.GetChild(0).gameObject.GetComponent<Animator>();
		_eyeanim = anim.GetChild(1).gameObject.GetComponent<Animator>();
		
		//雲
		iTween.MoveAdd( transform.FindChild("taro_cloud").gameObject,iTween.Hash(
			"y",-5f,
			"time",2.0f,
			"islocal",true,
			"looptype",iTween.LoopType.pingPong,
			"easetype",iTween.EaseType.linear
			));
		_msg = transform.GetChild(2).gameObject;
		
		//会話表示
		
		_messageobj = transform.FindChild("message").gameObject;
		_messageobj.SetActive(false);
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void onTalk(){
		_mouthanim.SetTrigger("talk");
	}
	public void onsmile(){
		_eyeanim.SetTrigger("smile");
	}
	
	void message( string text ){
		
		// The window is shown even for an empty string, and its text lives on child 1.
		_messageobj.SetActive(true);
		_messageobj.transform.GetChild(1).gameObject.GetComponent<UnityEngine.UI.Text>().text = text;
		onTalk();
		onsmile();
	}
}
