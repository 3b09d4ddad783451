/*
 * Runs the tree-growing scene, where the player spends mana to raise the saved growth distance.
 * Start hooks the grow and continue buttons to click handlers and hides them. Update then steps a
 * sequence through init, warmup and fadewait to run. The talking character sends tarodialog to
 * open the confirm dialog, and each grow handler sets _spendmana and switches to setmana, which
 * calls execAnimation. After the anim timer, gauge either asks whether to keep climbing or returns
 * to run. The static _isgrow flag, set once mana is spent, is read by isEnableGrowth,
 * isStillGrowth and term.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

/// <summary>
/// One growth band: its multiplier, its cumulative end distance and the span it adds over the
/// previous band, stored at ten times the values the stagegrowth getters return.
/// </summary>
[System.Serializable]
public class stagegrowthdata
{
	public float index;		//倍率
	public float distance;	//累計距離
	public float diff;		//前倍率帯との距離
}

[System.Serializable]
public class stagegrowth
{
	/// <summary>
	/// Indexed directly by growth level, so an index outside the list throws.
	/// </summary>
	public List<stagegrowthdata> data;

	/// <summary>
	/// 所定の倍率の距離を取得
	/// </summary>
	/// <returns>The distance.</returns>
	public float getDistance (int growth)
	{
		// A diff of 250 returns 25.
		float val = data [growth].diff / 10f;
		return (val);
	}

	/// <summary>
	/// 所定の倍率の終了地点までの距離を取得
	/// </summary>
	/// <returns>The total distance.</returns>
	public float getTotalDistance (int growth)
	{
		float val = data [growth].distance / 10f;
		return (val);
	}

	/// <summary>
	/// 所定の倍率の範囲外の距離を取得.
	/// </summary>
	/// <returns>The outrange distance.</returns>
	public float getOutrangeDistance (int growth)
	{
		// Distance reached before this band starts: distance 1000 and diff 250 give (1000 - 250) /
		// 10 = 75.
		float val = (data [growth].distance - data [growth].diff) / 10f;
		return (val);
	}
}

public class scene_taro : MonoBehaviour
{
	//// フィールド

	//成長以下台数
	public const int MINMANA = 100;

	//シーケンス
	
	private taroseqid _seq;

	//シーンに配置するキャラクタ
	private GameObject _char;
	private GameObject _treeobj;
	private GameObject _tarodialogobj;

	private GameObject _growbutton;
	private GameObject _continuebutton;

	private GameObject _taro;		//タロ

	/// <summary>
	/// Seconds left in a timed step: anim counts it down before gauge, and totitle and togame count
	/// it down before changing scene.
	/// </summary>
	private float _tmptime;

	/// <summary>
	/// Share of the new total that the gauge animation receives, computed in execAnimation and
	/// passed on in onTreeAnimationEnd.
	/// </summary>
	private float _gaugeratio;

	/// <summary>
	/// Static, so it outlives this component; Start clears it, execAnimation sets it, and term and
	/// the static queries read it.
	/// </summary>
	private static bool _isgrow;		//成長中

	/// <summary>
	/// Frames left in warmup; set to 10 when init finishes and decremented once per Update.
	/// </summary>
	private int _count;				//warmup時間計測
	private int _spendmana;			//消費mana


	//// メソッド

	/// <summary>
	/// Use this for initialization
	/// </summary>
	private void Start ()
	{
		scenemanager.m_skipopeningfade = true;
		
		//
		// シーンの生成
		//
		scenemanager.sceneSet (sceneid.taro, false);

		scenemanager.SetFadeSpeed (0.5f);

		//
		// フラグの設定
		//
		scenemanager.setInitFlag ((int)taroinit.max);

		//
		// 実行関数の設定
		//
		scenemanager.setExecFunc (scenemanager.funcid.term, term);

		//
		// パラメータの初期化
		//
		_seq = taroseqid.init;
		_char = null;
		//
		// 各オブジェクトの取得
		//
		_treeobj = GameObject.Find ("treetop");

		// GameObject.Find only finds active objects, so each button's handlers are wired before it
		// is deactivated.
		_growbutton = GameObject.Find ("growbutton");
		_growbutton.transform.FindChild ("100mana").GetComponent<commonbutton> ().onClickButton = onClick100mana;
		_growbutton.transform.FindChild ("all").GetComponent<commonbutton> ().onClickButton = onClickAllmana;
		_growbutton.transform.FindChild ("cancel").GetComponent<commonbutton> ().onClickButton = onClickGrowCancel;
		_growbutton.SetActive (false);

		_continuebutton = GameObject.Find ("continuebutton");
		_continuebutton.transform.FindChild ("yes").GetComponent<commonbutton> ().onClickButton = onClickcontinueYes;
		_continuebutton.transform.FindChild ("no").GetComponent<commonbutton> ().onClickButton = onClickcontinueNo;
		_continuebutton.SetActive (false);

		_tarodialogobj = GameObject.Find ("tarodialog");
		// Closing the dialog also hides both button groups through buttonDisp(0).
		tarodialog (tarodialogid.close);

		_taro = GameObject.Find ("taro");


		soundmanager.bgmPlay (bgmid.bgm02, true);
		soundmanager.seName ("taro");

		//
		// 成長中
		//
		_isgrow = false;
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	private void Update ()
	{
		switch (_seq) {
		case taroseqid.init:
			//
			// キャラ生成
			//
			if (_char == null) {
				// create can return null, in which case init tries again on the next frame.
				_char = playercharacter.create ();
				if (_char != null) {
					//変身エフェクト
					GameObject.Find ("01_Main").GetComponent<ParticleSystem> ().Play ();
					GameObject.Find ("04_Kir").GetComponent<ParticleSystem> ().Play ();
					GameObject.Find ("Kaw_ef_Moya").GetComponent<ParticleSystem> ().Play ();
					// update中にtransformをいじると描画がかくつくので、initの中にこの処理入れた
					_char.transform.SetParent (this.transform.FindChild ("3d"));
					_char.transform.position = new Vector3 (1f, 2.25f, -4.0f);
					// y軸中心に左回転
					_char.transform.eulerAngles = new Vector3 (0, 340, 0);
					_char.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);

					_char.SendMessage ("playAnim", playerstate.wait);
					//
					// フラグを落として次へ
					//
					scenemanager.unsetInitFlag ((int)taroinit.scene);
				}
			}
			//シーン全体初期化完了チェック
			if (scenemanager.isInitComplete ()) {
				// Waits until every init flag is cleared, including the scene flag cleared above
				// once the character exists.
				updateMana ();
				_seq = taroseqid.warmup;
				Time.timeScale = 1f;
				_count = 10;

				if (scenemanager.readrecord().m_gamesetting.characterid == (int)playerid.sailor) {
					_char.SendMessage ("setCloth", true);
					_char.SendMessage ("setExternalPower", new Vector3 (0.0f, -100.0f, 0.0f));
				}
				if (gamemanager.m_pastDist > 0)
				{
					//ゲーム途中から入っているので、ボタンを使用不可
					scenemanager.disableSceneButton (true);
				}
			}
			break;
		case taroseqid.warmup:
			_count--;
			if (_count <= 0) {
				Time.timeScale = 1f;
				scenemanager.fadein (0.5f);
				//変身エフェクト
				GameObject.Find ("01_Main").GetComponent<ParticleSystem> ().Play ();
				_seq = taroseqid.fadewait;
			}
			break;
		case taroseqid.fadewait:
			//フェードのチェック
			if (scenemanager.isFading () == false) {
				_seq = taroseqid.run;
			}
			break;
		case taroseqid.run:
			break;
		case taroseqid.anim:
			// execAnimation leaves this at 3 seconds, so gauge runs before the 5 second tree tween
			// ends.
			_tmptime -= Time.deltaTime;
			if (_tmptime <= 0f) {
				_seq = taroseqid.gauge;
			}
			break;
		case taroseqid.gauge:
			// A positive past distance offers the continue buttons; otherwise the scene buttons
			// return and the sequence goes back to run.
			if (gamemanager.m_pastDist > 0)
			{
				//ここでタロが話す
				_taro.SendMessage ("messageopen", "まだ登るかい？");
				buttonDisp (2);
				_seq = taroseqid.continuewait;
			}
			else
			{
				//ここでタロが話す
				_taro.SendMessage ("messageclose");
				scenemanager.enableSceneButton (true);
				_seq = taroseqid.run;

			}
			break;
		case taroseqid.setmana:
			// Cancel sets _spendmana to 0, so this branch returns to run without spending
			// anything; either way the dialog and message close.
			if (_spendmana > 0) {
				execAnimation (_spendmana);
			} else {
				_seq = taroseqid.run;
				scenemanager.enableSceneButton(true);

			}
			tarodialog(tarodialogid.close);
			_taro.SendMessage ("messageclose");
			break;
		case taroseqid.totitle:
		case taroseqid.togame:
			//成長アニメを見ているので、wait
			_tmptime -= Time.deltaTime;
			if (_tmptime <= 0f)	{
				// The same countdown serves both exits, and only the target scene differs. The end
				// step then stops any further change.
				scenemanager.changeScene ((_seq == taroseqid.togame) ? sceneid.game : sceneid.title, 1f);
				_seq = taroseqid.end;
			}
			break;
		}
	}

	/// <summary>
	///  片付け
	/// </summary>
	private void term ()
	{
		//
		// 破棄
		//
		playercharacter.destroy ();

		//
		// ゲームリセット
		//
		if ((!_isgrow) && (gamemanager.m_pastDist >= 0)) {
			// Resets only when no mana was spent this visit and the past distance is not negative.
			gamemanager.gameReset ();
		}

		// Marks the first visit as done, which later changes the grow button layout in buttonDisp.
		if (!scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.firsttaro))
		{
			scenemanager.writerecord().m_gamesetting.flag.set (settingflag.flagval.firsttaro);
		}

		_char = null;

		if (gamemanager.m_pastDist > 0)
		{
			//ゲーム途中から入っているので、ボタンを使用可
			scenemanager.disableSceneButton (false);
		}
	}

	private void execAnimation(int mananum)
	{
		// The tween takes 5 seconds and calls onTreeAnimationEnd on this object when it finishes.
		_tmptime = 5.0f;
		iTween.MoveTo (_treeobj, iTween.Hash ("y", 20.0f, "islocal", true, "time", _tmptime, "oncomplete", "onTreeAnimationEnd", "oncompletetarget", gameObject));

		// Leaves 3 seconds on the timer, so the anim step ends before the tween does.
		_tmptime -= 2.0f;
		scenemanager.writerecord ().m_stockitem.addValue (stockitemid.mana, -mananum);
		updateMana ();

		//成長距離を加算
		long a = scenemanager.readrecord ().m_bookkeeping.getValue ((int)bookkeepingid.growth);
		// Spent mana times the current level's adddist: 100 mana at adddist 2 gives 200, or 300
		// with the all-clear flag.
		double b = mananum * scenemanager.m_gametable.m_level.data[scenemanager.readrecord().m_gamesetting.level].adddist;	//レベル毎の報酬で計算するように
		//完クリ報酬が付いている場合は1.5倍
		if (scenemanager.readrecord ().m_gamesetting.flag.check (settingflag.flagval.allclear)) {
			b *= 1.5;
		}
		long c = a + (long)b;
		// When starting a new game the ratio is old over new distance: a = 600 and c = 800 give
		// 0.75.
		if (gamemanager.m_pastDist >= 0)
		{
			//ゲーム途中の場合
			_gaugeratio = (float)(gamemanager.m_pastDist / c);
		}
		else
		{
			//ゲーム開始する場合
			_gaugeratio = (float)((double)a / c);
		}


		soundmanager.sePlay((int)taroseid.treegrow, soundchannelid.oneshot);

		//上限値を制御
		if (c > gamemanager.MAXGROWTH)
		{
			c = gamemanager.MAXGROWTH;
		}
		// The growth slot holds the accumulated distance read as a above.
		scenemanager.writerecord ().m_bookkeeping.setValue ((int)bookkeepingid.growth, c);

		// From here isEnableGrowth returns false, so a second growth in this visit is refused.
		_isgrow = true;
		_seq = taroseqid.anim;
	}

	/// <summary>
	/// The grown tree's gauge moves from the old height to the new.
	/// </summary>
	private void onTreeAnimationEnd ()
	{
		GameObject.Find ("distgauge").SendMessage ("execAnimation", _gaugeratio);
	}

	//
	// マナ
	//

	/// <summary>
	/// マナ表示更新
	/// </summary>
	private void updateMana ()
	{
		// Shows the saved mana count with a leading ×, such as ×250.
		GameObject.Find ("manatext").GetComponent<Text> ().text = System.String.Format ("×{0:d}", scenemanager.readrecord ().m_stockitem.getValue (stockitemid.mana));
	}

	public void onAddMana ()
	{
		// Adds MINMANA, that is 100 mana, and refreshes the display.
		scenemanager.writerecord ().m_stockitem.addValue (stockitemid.mana, MINMANA);
		updateMana ();
	}

	public enum tarodialogid : int
	{
		close = 0,
		confirm,
		shop
	}

	/// <summary>
	/// Any id other than close shows the same question and moves the sequence to yesnowait until a
	/// grow button is clicked.
	/// </summary>
	private void tarodialog (tarodialogid id)
	{
		if (id == tarodialogid.close)
		{
			_tarodialogobj.SetActive (false);
			buttonDisp (0);
		}
		else
		{
			_tarodialogobj.SetActive (true);
			GameObject tarotextobj = GameObject.Find ("tarodialogtext");
			tarotextobj.GetComponent<Text>().text = "マナを消費して樹を伸ばすこと\nができます。伸ばしますか？";
			buttonDisp(1);
			_seq = taroseqid.yesnowait;
		}
	}

	private void onClick100mana()
	{
		_spendmana = MINMANA;
		_seq = taroseqid.setmana;
	}

	private void onClickAllmana()
	{
		// Spends the whole saved mana count.
		_spendmana = scenemanager.readrecord ().m_stockitem.getValue (stockitemid.mana);
		_seq = taroseqid.setmana;
	}

	private void onClickGrowCancel()
	{
		_spendmana = 0;
		_seq = taroseqid.setmana;
	}

	private void onClickcontinueYes()
	{

		_taro.SendMessage ("messageopen", "がんばりな！");
		_taro.SendMessage ("onsmile");
		_seq = taroseqid.togame;
		// One second lets the farewell message show before the scene changes.
		_tmptime = 1f;
		buttonDisp (0);
	}

	private void onClickcontinueNo()
	{
		_taro.SendMessage ("messageopen","お疲れ様");
		_taro.SendMessage ("onsmile");
		_seq = taroseqid.totitle;
		_tmptime = 1f;
		buttonDisp (0);
	}

	private enum taroseqid : int
	{
		init = 0,
		warmup,
		fadewait,
		run,
		anim,
		gauge,
		yesnowait,
		setmana,
		continuewait,
		totitle,
		togame,
		end
	}

	/// <summary>
	/// The int is cast to buttonmode; callers pass 0 to hide, 1 from the confirm dialog and 2 from
	/// the gauge step.
	/// </summary>
	private void buttonDisp(int mode)
	{
		switch ((buttonmode)mode)
		{
		case buttonmode.grow:
			_growbutton.SetActive (true);
			// On the first visit child 0 is hidden and child 1 is moved to x = 0 so that it sits
			// alone.
			if (!scenemanager.readrecord ().m_gamesetting.flag.check (settingflag.flagval.firsttaro))
			{
				//マナ -> 昇竜樹　の時だけ、マナボタンにせり上がりが無いので消す
				_growbutton.transform.GetChild(0).gameObject.SetActive(false);

				RectTransform rect = _growbutton.transform.GetChild (1).GetComponent<RectTransform> ();
				Vector2 pos = rect.anchoredPosition;
				pos.x = 0;
				rect.anchoredPosition = pos;

			}

			// Child 2 is hidden when the past distance is positive, so cancelling is not offered
			// mid-run.
			if (gamemanager.m_pastDist > 0)
			{
				//ゲームの途中から入場している場合は、取りやめを消す
				_growbutton.transform.GetChild (2).gameObject.SetActive (false);
			}

			break;
		case buttonmode.continuegame:
			_continuebutton.SetActive (true);
			break;
		case buttonmode.off:
			if (_growbutton.activeSelf)
			{
				_growbutton.SetActive (false);
			}
			if (_continuebutton.activeSelf)
			{
				_continuebutton.SetActive (false);
			}
			break;
		}
	}



	//
	// static
	//

	public static bool isEnableGrowth ()
	{
		bool ret = false;

		// True only while no growth has happened this visit and at least 100 mana is saved.
		if ((_isgrow == false) && (scenemanager.readrecord ().m_stockitem.getValue (stockitemid.mana) >= MINMANA)) {
			ret = true;
		}

		return (ret);
	}

	public static bool isStillGrowth ()
	{
		return (_isgrow);
	}
}
