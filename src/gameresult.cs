/*
 * Shows the end-of-run result panel and steps it through a small state machine driven from Update.
 * Start commits the result and fills the score, record and item labels. init, given a mode value,
 * wires the buttons and arms a one-second wait. Update leaves the init state only after both have
 * happened. The sequence then awards experience, may show a two-second level-up banner and reveals
 * the buttons for the mode. On the end path it waits for an interstitial ad, then hands control
 * back by setting gamemanager.m_gameseq and destroying the parent panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class gameresult : MonoBehaviour {

	/// <summary>
	/// init casts an int to this enum; none (0, the field's default) keeps Update waiting in the
	/// init state.
	/// </summary>
	public enum mode{
		none = 0,
		clear = 1,
		retry = 2,
		end = 3,
	};

	enum resultseq{
		init = 0,
		wait = 1,
		levelup = 2,
		levelupwait = 3,
		button = 4,
		inputwait = 5,
		retrywait = 6,
		adwait = 7

	}

	private int levelup;

	private resultseq _seq;
	private float _wait;
	private mode _mode;

	private Text _debugtext;
	static private Dictionary<string,int>ev;

	//Ad用
	private int _adcall_try = -1;

	// Use this for initialization
	void Start () {

		//開始時に画面を調整する
		RectTransform rect = (RectTransform)transform.parent;
		rect.anchoredPosition = transform.parent.position;

		// The result is committed before any label is filled, so hiscore and owned counts are read
		// from the record after the commit.
		gamemanager.commitResult();

		// Each child of the text node is matched by name, and children with other names are left
		// untouched; item totals use index 0, 1 and 2 for coin, mana and egg.
		foreach(Transform t in transform.FindChild("text")){
			
			switch (t.name) {
			case "score":
				t.GetComponent<Text> ().text = ((long)gamemanager.m_pastDist).ToString ();
				break;
			case "hiscore":
				t.GetComponent<Text> ().text = scenemanager.readrecord ().m_bookkeeping.getValue ((int)bookkeepingid.maxdistance).ToString ();
				break;
			case "coin":
				t.GetComponent<Text> ().text = "×" + gamemanager.m_itemtotalcount [0].ToString ();
				break;
			case "mana":
				t.GetComponent<Text> ().text = "×" + gamemanager.m_itemtotalcount [1].ToString ();
				break;
			case "egg":
				t.GetComponent<Text> ().text = "×" + gamemanager.m_itemtotalcount [2].ToString ();
				break;
			case "owncoin":
				t.GetComponent<Text> ().text = "(" + scenemanager.readrecord ().m_stockitem.getValue (stockitemid.coin).ToString () + ")";
				break;
			case "ownmana":
				t.GetComponent<Text> ().text = "(" + scenemanager.readrecord ().m_stockitem.getValue (stockitemid.mana).ToString () + ")";
				break;
			case "ownegg":
				t.GetComponent<Text> ().text = "(" + scenemanager.readrecord ().m_stockitem.getValue (stockitemid.egg).ToString () + ")";
				break;
			}

			// This is set inside the loop, so if the text node has no children it stays -1 and
			// Update never leaves init.
			_adcall_try = 0;	//_seqが0行かないうちにAD行くかどうかを決められると困るのでフラグでチェック
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		// Each case handles one step per frame; steps that wait count _wait down by
		// Time.deltaTime.
		switch (_seq) {
		case resultseq.init:
			if (_adcall_try == 0) {
				if (_mode != mode.none) {
					_seq = resultseq.wait;
				}
			}
			break;
		case resultseq.wait:
			_wait -= Time.deltaTime;
			if (_wait <= 0f) {
				// addExp is called once, when the one-second wait set by init runs out; a nonzero
				// return takes the level-up branch.
				_seq = gamemanager.addExp () != 0 ? resultseq.levelup : resultseq.button;
			}
			break;
		case resultseq.levelup:
			// The level-up banner is the parent's child at index 3; it stays active for 2 seconds
			// and is hidden again in levelupwait.
			GameObject go = transform.parent.GetChild(3).gameObject;
			go.SetActive (true);
			gamemanager.gameVoice (gamevoiceid.levelup);
			_seq = resultseq.levelupwait;
			_wait = 2f;
			break;
		case resultseq.levelupwait:
			_wait -= Time.deltaTime;
			if (_wait <= 0f) {
				transform.parent.GetChild(3).gameObject.SetActive (false);
				_seq = resultseq.button;
			}
			break;
		case resultseq.button:
			Transform t = transform.FindChild ("button");
			// clear shows only the close button and end shows both buttons. retry shows none and
			// restarts after 2 seconds or on a left click.
			switch (_mode) {
			case mode.clear:
				t.GetChild (0).gameObject.SetActive (true);
				// inputwait has no case in Update, so the sequence idles there until a button
				// handler acts.
				_seq = resultseq.inputwait;
				break;
			case mode.end:
				t.GetChild (0).gameObject.SetActive (true);
				t.GetChild (1).gameObject.SetActive (true);
				_seq = resultseq.inputwait;
				break;
			case mode.retry:
				_wait = 2f;
				_seq = resultseq.retrywait;
				break;
			}
			break;
		case resultseq.retrywait:
			_wait -= Time.deltaTime;
			if (_wait <= 0f || Input.GetMouseButtonDown (0)) {
				onRetry ();
				_seq = resultseq.inputwait;
			}
			break;
		case resultseq.adwait:
			AdsEvent ads_retevent =  AdsControll.instance.InterEvent;
			switch (ads_retevent) {
			case AdsEvent.cancel:
			case AdsEvent.alldone:
				gamemanager.m_gameseq = gameseq.resultend;
				Destroy (transform.parent.gameObject);
				break;
			// _adcall_try starts at 0 here, so the first two errors re-enable the buttons for
			// another try and the third ends the result screen.
			case AdsEvent.error:
				_adcall_try++;
				if (_adcall_try < 3) {
					buttonActive (true);
					_seq = resultseq.inputwait;
				} else {
					gamemanager.m_gameseq = gameseq.resultend;
					Destroy (transform.parent.gameObject);
				}
				break;
			case AdsEvent.showing:
				break;
			// Any other ad state counts down the 10-second wait set in onEnd and ends the screen
			// when it runs out.
			default:
				_wait -= Time.deltaTime;
				if (_wait <= 0f) {
					gamemanager.m_gameseq = gameseq.resultend;
					Destroy (transform.parent.gameObject);
				}
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Buttons are hidden here and shown only in the button step. In end mode the first button is
	/// moved to (-180, -542) so both fit side by side.
	/// </summary>
	void init(int intmode){
		_mode = (mode)intmode;
		Transform t = transform.FindChild ("button");
		switch (_mode) {
		case mode.clear:
			commonbutton bCL = t.GetChild (0).GetComponent<commonbutton>();
			bCL.onClickButton = onClose;
			bCL.setText("閉じる");
			bCL.setOnClick ();
			break;
		case mode.end:
			Transform tTop = t.GetChild (0);
			commonbutton bTOP = tTop.GetComponent<commonbutton>();

			((RectTransform)tTop).anchoredPosition = new Vector3(-180,-542);

			bTOP.onClickButton = onEnd;
			bTOP.setText("TOPへ");
			bTOP.setOnClick ();

			commonbutton b = t.GetChild (1).GetComponent<commonbutton>();
			b.onClickButton = onRetry;
			b.setText("リトライ");
			b.setOnClick ();


			break;
		case mode.retry:
			break;
		}
				
		t.GetChild (0).gameObject.SetActive (false);
		t.GetChild (1).gameObject.SetActive (false);
		_wait = 1f;
	}

	void onClose(){
		transform.parent.gameObject.SetActive (false);
		gamemanager.m_gameseq = gameseq.end;
		scenemanager.changeScene (sceneid.goal, 1f);
		Destroy (transform.parent.gameObject);
		soundmanager.systemsePlay (systemseid.ok, soundchannelid.oneshot);
	}

	void onEnd(){
		// Requests the interstitial, then moves to adwait, where Update reads its outcome. Buttons
		// stay disabled and the front blocker raised until the ad finishes or fails.
		AdsControll.instance.ShowInter_Mediation ();

		gamedebug.setDebugText (AdsControll.instance.InterEvent.ToString ());
		_seq = resultseq.adwait;
		buttonActive (false);
		soundmanager.systemsePlay (systemseid.ok, soundchannelid.oneshot);
		_wait = 10.0f;		//待機時間(保険)
	}

	void onRetry(){
		gamemanager.m_gameseq = gameseq.retryend;
		Destroy (transform.parent.gameObject);
		soundmanager.systemsePlay (systemseid.ok, soundchannelid.oneshot);
	}

	void buttonActive(bool sw){
		// The front blocker is raised exactly when the buttons are disabled.
		scenemanager.setFrontBlocker (!sw);
		Transform t = transform.FindChild ("button");
		t.GetChild(0).GetComponent<Button>().interactable = sw;
		t.GetChild(1).GetComponent<Button>().interactable = sw;
	}
}
