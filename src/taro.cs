/*
 * Drives the floating character who talks to the player in the growth scene. Update waits for the
 * fade and greets the player. It then either hands over to the confirm dialog through onClick when
 * scene_taro.isEnableGrowth allows, or plays two hints in turn. Other objects call messageopen,
 * messageclose and onsmile through SendMessage. messageclose switches to yesnoclose, so the
 * clickable child 3 reappears once msgscript.isOut returns true.
 */
using UnityEngine;

public class taro : MonoBehaviour
{
	//タロの口のanime
	private Animator _mouthanim;
	//タロの目のanime
	private Animator _eyeanim;
	//タロのメッセージオブジェクト
	private GameObject _msg;

	//メッセージウィンドウスクリプト
	messagewindow msgscript;

	//seq
	private seq _seq;

	//シーンを管理するゲームオブジェクト
	private GameObject _sceneobj;

	// Use this for initialization
	void Start ()
	{
		//子のタロのanimeを取得
		Transform anim = this.transform.GetChild (1);
		//タロのオブジェクトを取得
		_mouthanim = anim.GetChild (0).gameObject.GetComponent<Animator> ();
		// Child 1 holds the mouth animator at index 0 and the eye animator at index 1.
		_eyeanim = anim.GetChild (1).gameObject.GetComponent<Animator> ();

		//タロを上下に移動させる
		iTween.MoveAdd (gameObject, iTween.Hash ("y", -5.0f, "time", 2f, "islocal", true, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));

		//メッセージオブジェクトを取得
		_msg = this.transform.GetChild (2).gameObject;
		//メッセージオブジェクトの中にあるスクリプトを取得
		msgscript = _msg.GetComponent<messagewindow> ();

		//ゲームシーンを管理するgameobjectを取得
		_sceneobj = GameObject.Find("game");
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch (_seq) {
		case seq.fadewait:
			//フェードチェック
			if (scenemanager.isFading() == false)
			{
				message ("よくきたね", 1.5f);
				onsmile ();
				_seq = seq.greetwait;
			}
			break;
		case seq.greetwait:
			//メッセージチェック
			if (msgscript.isOut ()) {
				// Child 3 is reshown after the greeting so the character can be clicked again.
				this.transform.GetChild (3).gameObject.SetActive (true);

				// With enough mana the confirm dialog opens right after the greeting, and onClick
				// moves on to its question. Otherwise two follow-up hints play in turn.
				if (scene_taro.isEnableGrowth () == true) {
					onClick ();
				} else {
					message (string.Format ("{0}マナ以上無いと樹を伸ばすことが出来ないよ", scene_taro.MINMANA), 3f);
					_seq = seq.followwait;
				}
			}

			break;
		case seq.followwait:
			if (msgscript.isOut ()) {
				message (string.Format ("貯められない場合は【蛙店】で購入するか", scene_taro.MINMANA), 3f);
				_seq = seq.followwait2;
			}

			break;
			
		case seq.followwait2:
			if (msgscript.isOut ()) {
				message (string.Format ("一日待つと伸ばせるよ", scene_taro.MINMANA), 3f);
				_seq = seq.inputwait;
			}
			
			break;
		case seq.inputwait:
			break;
		// Opens the question with no auto close and returns to inputwait on the same frame.
		case seq.yesnostart:
			//意思確認

			message ("樹を伸ばしたいかい？", 0f);
			_seq = seq.inputwait;

			break;
		case seq.yesnoclose:
		case seq.messageclose:
			if (msgscript.isOut ()) {
				this.transform.GetChild (3).gameObject.SetActive (true);
				_seq = seq.inputwait;
			}
			break;
		}
	}


	public void onTalk ()
	{
		_mouthanim.SetTrigger ("talk");
	}

	public void onsmile ()
	{
		_eyeanim.SetTrigger ("smile");
	}

	public void onClick ()
	{
		if (scene_taro.isEnableGrowth ()) {
			// Hides the click target while the dialog is open and disables scene buttons until the
			// sequence returns to run.
			this.transform.GetChild (3).gameObject.SetActive (false);
			_sceneobj.SendMessage ("tarodialog", scene_taro.tarodialogid.confirm);
			soundmanager.systemsePlay (systemseid.ok, soundchannelid.oneshot);
			scenemanager.enableSceneButton (false);
			_seq = seq.yesnostart;
		} else {
			// After a growth this visit the farewell line is shown instead of the mana hint.
			if (scene_taro.isStillGrowth () == false) {
				message (string.Format ("マナを{0}消費して樹を\n伸ばすことができるよ", scene_taro.MINMANA), 5f);
			} else {
				message (string.Format ("また頂上を目指してね", scene_taro.MINMANA), 5f);
			}
		}
	}

	/// <summary>
	/// An autoclosetime of 0 or less leaves the window open until messageclose moves it away.
	/// </summary>
	private void message (string text, float autoclosetime = 0)
	{
		msgscript.appear (text);

		if (autoclosetime > 0) {
			msgscript.autoclose (autoclosetime);
		}

		this.onTalk ();
	}

	private void messageopen (string text)
	{
		message (text, 0);
	}

	private void messageclose ()
	{
		msgscript.move (false);
		_seq = seq.yesnoclose;
	}

	enum seq : int
	{
		fadewait = 0,
		greetwait,
		followwait,
		followwait2,
		inputwait,
		yesnostart,
		yesnowait,
		yesnoclose,
		messageclose
	}
}
