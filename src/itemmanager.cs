/*
 * Spawns pickups ahead of the player on per-slot timers and runs the timers of the five helper
 * power-ups. Start loads one prefab per item type and prepares the helper arrays and slot timers.
 * The static start switches Update into exec, and clear (reached through gameclear) stops spawning
 * and removes placed items. Due slots are queued, and one item group is placed per frame. Helpers
 * are indexed from h_00, and each sets condition flag bit 1 << index. The static methods act on
 * shared static arrays that exist only between Start and OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class itemmanager : MonoBehaviour {

	/// <summary>
	/// Loads the prefab named after the itemtype value for the index; create returns a new instance
	/// of it.
	/// </summary>
	public class iteminfo{
		private Object m_prefab;
		private int m_index;

		public iteminfo(int index){
			m_index = index;

			string strdir = "Prefabs/game/item/" + System.Enum.GetName(typeof(itemtype),index);
			m_prefab = Resources.Load(strdir);
		}

		public GameObject create(){
			GameObject go = GameObject.Instantiate (m_prefab) as GameObject;
			return go;
		}

	}

	public const int item_max = 3;
	public const int helper_max = 5;
	public const int itemtype_max = 8;
	/// <summary>
	/// Helper limits, indexed from h_00. For the first two helpers these are hit counts spent by
	/// barrierDamage, since Update counts down only helpers 2 to 4.
	/// </summary>
	const float HELPERTIME0 = 1.0f;
	const float HELPERTIME1 = 4.0f;
	const float HELPERTIME2 = 4.0f;
	const float HELPERTIME3 = 6.0f;
	const float HELPERTIME4 = 10.0f;
	const float HELPERWARNINGTIME = 3.0f;
	const float PUT_R = -8.2f;

	/// <summary>
	/// Spawn intervals in seconds for the coin, mana, egg and helper slots, in putItem's slot
	/// order. _fevertimevalue holds the shorter intervals used while usehelper4 is set.
	/// </summary>
	public const float COINCYCLE = 1f;
	public const float MANACYCLE = 0.6f;
	public const float EGGCYCLE = 45f;
	public const float HELPERCYCLE = 10f;
	static private float[] _puttimevalue = new float[]{COINCYCLE,MANACYCLE,EGGCYCLE,HELPERCYCLE};

	static private float[] _fevertimevalue = new float[]{0.3f,0.5f,5f,10f};

	private seqid _seq;

	private float _itemwaittime;

	public float spawntimemin = 2.0f;
	public float spawntimemax = 5.0f;

	private iteminfo[] _iteminfo;
	private Transform _itemroot;

	private itemtype[] _helperdrop;

	private int _manacount;

	/// <summary>
	/// Fractions of the lane offset for the six coins of a ramp; the last, 1.1, lies past the end
	/// point.
	/// </summary>
	private float[] _addratio = new float[]{0,0.3f,0.5f,0.8f,0.9f,1.1f};

	private ArrayList _putlist;

	private enum seqid{
		init = 0,
		idle = 1,
		exec = 2,
		clear = 3,
		max = 4,
	}

	//private
	static private itemmanager _body=null;



	static private float[] _helpertimer;
	static private float[] _helperTimeLimit;
	static private bool[] _helperWarningWorkFlag;	//エフェクトループ防止フラグ

	// Use this for initialization
	void Start () {
		_seq = seqid.idle;
		_body = this;
		setItemCycle ();
		_itemwaittime = 0;
		_iteminfo = new iteminfo[itemtype_max];

		for (int i = 0; i < itemtype_max; i++) {
			_iteminfo[i] = new iteminfo(i);
		}
		_itemroot = GameObject.Find ("item").transform;
		scenemanager.unsetInitFlag((int)gameinit.item);

		_helpertimer = new float[helper_max];
		_helperWarningWorkFlag = new bool[helper_max];

		for (int i = 0; i < helper_max; i++) {
			_helpertimer[i] = 0;
			_helperWarningWorkFlag[i] = false;
		}

		_helperTimeLimit = new float[]{HELPERTIME0,HELPERTIME1,HELPERTIME2,HELPERTIME3,HELPERTIME4};
	
		_putlist = new ArrayList ();

		_puttimer = new float[_puttimevalue.Length];
		for (int i = 0; i < _puttimer.Length; i++) {
			_puttimer [i] = _puttimevalue [i];
		}

		_manacount = 100;
	}
	
	// Update is called once per frame
	void Update () {
		float d = Time.deltaTime;

		//set item
		switch (_seq) {
		case seqid.exec:
			_itemwaittime -= Time.deltaTime;
			// Nothing is queued on a clear block or while the player is dead, but items already
			// queued are still placed.
			if (!gamemanager.checkClearBlock (map.m_currentBlock, 10))	//クリアブロック以外
				if (!gamemanager.checkConditionFlag (conditionflag.dead)) {
					bool type4 = gamemanager.checkConditionFlag(conditionflag.usehelper4);

					// Every due slot is queued. With coin at 1 s and mana at 0.6 s, both can fall
					// due in one frame and are then placed on successive frames.
					for (int i = 0; i < _puttimer.Length; i++) {
						_puttimer [i] -= Time.deltaTime;
						if (_puttimer[i] <= 0) {
							// During fever a due helper slot is neither queued nor reset.
							if(type4 && i == 3) {	//フィーバー時にかるーの出さない
								break;
							}
							// In fever each slot refires at its fever interval.
							_puttimer [i] = type4 ? _fevertimevalue [i] : _puttimevalue [i];
							_putlist.Add (i);
						}
					}
				}

			if (_putlist.Count > 0) {
				putItem ((int)_putlist [0]);
				_putlist.RemoveAt (0);
			}

			for (int i = 0; i < helper_max; i++) {
				
				// Helper i uses condition flag bit 1 << i and item type h_00 + i; e.g. i = 4 gives
				// bit 16 and h_04.
				int f = 1 << i;
				bool bContinue = true;
				itemtype type = itemtype.h_00 + i;

				if (gamemanager.checkConditionFlag ((conditionflag)f)) {

					if (i >= 2 && i <= 4) {
						_helpertimer[i] -= d;
					}

					// Gauge fill, clamped to 0–1; e.g. helper 4 with 4 s left of 10 gives 0.4.
					float rate = _helpertimer[i] / _helperTimeLimit[i];

					if (rate > 1) {
						rate = 1;
					} 

					if (rate < 0) {
						rate = 0;
					}

					if (i >= 2 && i <= 4) {
						// The last 3 seconds trigger the fade-out effect once per activation.
						if (_helpertimer [i] <= HELPERWARNINGTIME) {

							if (!_helperWarningWorkFlag [i]) {

								playerroot.helperEffectFadeout (type, _helpertimer [i]);

								_helperWarningWorkFlag [i] = true;
							}
							// During its last 3 seconds the warp helper releases pauserotate and
							// lets warpBrake decide whether it may end this frame.
							if (type == itemtype.h_03) {
								gamemanager.unsetConditionFlag (conditionflag.pauserotate);
								bContinue = gamemanager.m_playerroot.warpBrake (d);
							}
						} else {
							if (type == itemtype.h_03) {
								// Earlier in the warp, the player is forced into fly from moveup,
								// jump or sliding.
								switch (gamemanager.m_playerroot.getState ()) {
								case playerstate.moveup:
								case playerstate.jump:
								case playerstate.sliding:
									gamemanager.m_playerroot.setState (playerstate.fly);
									break;
								}
							}
						}
					}

					// A helper ends once its timer is at or below zero and, for the warp, once
					// warpBrake has returned true. Resetting the warning flag lets the next
					// activation warn again.
					if (_helpertimer [i] <= 0 && bContinue) {
						_helperWarningWorkFlag [i] = false;
						stopHelper (itemtype.h_00 + i);
						if (type == itemtype.h_03) {
							gamemanager.m_playerroot.setState (playerstate.moveup);
						}
					}

					ui.helperGaugeRatio(type,rate);
				}

			}

			break;
		}

	}

	/// <summary>
	/// Clears the static state, so the static methods need a newly started instance afterwards.
	/// </summary>
	void OnDestroy(){
		_body = null;
		_iteminfo = null;
		_helpertimer = null;
		_helperTimeLimit = null;
		_helperWarningWorkFlag = null;
		_barrierdamage = null;
		_puttimer = null;

		_putlist = null;

	}

	/// <summary>
	/// Uses 0.2 s during fever, otherwise a random value between spawntimemin and spawntimemax.
	/// </summary>
	void setItemCycle(){
		if (gamemanager.checkConditionFlag (conditionflag.usehelper4)) {
			_itemwaittime = 0.2f;
		} else {
			_itemwaittime = UnityEngine.Random.Range (spawntimemin, spawntimemax);
		}
	}

	void putRandomItem(){

		float y = 1.02f;

		int linetype = Random.Range (0, 3);
		Vector3 linev = gamemanager.getLinePos (linetype, playerroot.getPosY () + 60, y, 0);
		Vector3 linev2 = Vector3.zero;
		
		int itype = 0;
		int itypef = 0;
		int cnt = 1;
		Vector3 workpos = Vector3.zero;

		int rnd = Random.Range (0, 1000);

		if (gamemanager.checkConditionFlag (conditionflag.usehelper4)) {
			if (rnd > 975) {
				itype = (int)itemtype.p_02;
			} else if (rnd > 500) {
				if (_manacount > 0) {
					_manacount--;
					itype = (int)itemtype.p_01;
				} else {
					itype = (int)itemtype.p_00;
				}
			} else {
				itype = (int)itemtype.p_00;
			}
			cnt = Random.Range (1, 3);
		} else {
			
			if (rnd > 700) {

				rnd = Random.Range (0, 1000);
				if (rnd > 600) {
					itype = (int)itemtype.h_04;
				} else {
					itype = (int)itemtype.h_00;
				}

				y = 0;

				Vector3 linev2temp = gamemanager.getLinePos (linetype, playerroot.getPosY () + 60, 2.3f, 0);
				linev2 = linev2temp - linev;
				workpos = linev;
				
			} else if (rnd > 999) {
				itype = (int)itemtype.p_02;
			} else if (rnd > 500) {
				if (_manacount > 0) {
					_manacount--;
					itype = (int)itemtype.p_01;
				} else {
					itype = (int)itemtype.p_00;
				}
			} else {
				itype = (int)itemtype.p_00;
			}
			cnt = (itype >= (int)itemtype.h_00) ? 1 : Random.Range (1, 4);

			if (y == 0) {
				if (itype > (int)itemtype.p_02) {
					cnt = 6;
					itypef = itype;
					itype = (int)itemtype.p_00;
				} else {
					itype = (int)itemtype.p_00;
					linev += linev2;
					y = 1;
				}

			}
		}

		for (int i = 0; i < cnt; i++) {
			GameObject go = _iteminfo [itype].create ();
			go.transform.SetParent (_itemroot);
			go.transform.position = linev;
			if (y == 0) {
				Vector3 ev = linev2 * _addratio [i];
				workpos.y ++;
				linev = workpos + ev;
				itype = (i == cnt - 2) ? itypef : (int)itemtype.p_00;
			} else {
				linev.y += 3;
			}
		}

	}

	/// <summary>
	/// Places the item group for one queued slot on a random lane 0–2, 60 units above the player's
	/// y.
	/// </summary>
	void putItem(int itemid){

		float y = 1.02f;

		int linetype = UnityEngine.Random.Range (0, 3);
		Vector3 linev = gamemanager.getLinePos (linetype, playerroot.getPosY () + 60, y, 0);

		int cnt = 1;
		// Slots below 3 place the item type with the same index.
		if (itemid < 3) {
			if (itemid == 2) {
				// An egg slot places nothing three times in four.
				if(UnityEngine.Random.Range(0,4) > 0){
					return;
				}
			} else if (itemid == 0) {
				// No coin streaks while fever is running; a timer at or below zero means fever
				// is not running.
				if (_helpertimer [(int)itemtype.h_04 - (int)itemtype.h_00] <= 0) {		//コインマレットが入ってきたらコインつーちゃ出ない
					if (UnityEngine.Random.Range (0, 5) == 0) {		//連続チャンスは200
						// Range(1,5) gives 1 to 4 coins, stacked 2 units apart.
						cnt = UnityEngine.Random.Range(1,5);
					}
				}
			}

			for (int i = 0; i < cnt; i++) {
				put (itemid, linev);
				linev.y += 2;
			}
		}else{

			//高頻度出現治療
			if( UnityEngine.Random.Range(0,1000) < 350  ){
				// The helper slot places the type at index 3 unless this 35 percent chance
				// switches it to h_04.
				itemid = (int)itemtype.h_04;
			}

			// One time in three, a ramp of six coins leads to the helper. The coins run from the
			// lane point toward the point at height 2.3, each also one unit higher than the last,
			// and the helper then sits at the full offset past the raised start.
			if( UnityEngine.Random.Range(0,3) == 0 ){

				Vector3 linev2temp = gamemanager.getLinePos (linetype, playerroot.getPosY () + 60, 2.3f, 0);
				Vector3 linev2 = linev2temp - linev;
				cnt = _addratio.Length;
				Vector3 w = linev;
				for( int i = 0 ; i < cnt ; i++ ){
					w = linev + linev2 * _addratio [i];
					put ((int)itemtype.p_00, w);
					linev.y ++;
				}
				linev = linev + linev2;
			}

			put (itemid, linev);
		}

	}

	void put(int itemid, Vector3 pos){
		GameObject go = _iteminfo [itemid].create ();
		go.transform.SetParent (_itemroot);
		go.transform.position = pos;


	}

	/// <summary>
	/// Children are destroyed from the last index down; the clear state stops further spawning in
	/// Update.
	/// </summary>
	void clear(){
		_seq = seqid.clear;
		if (_itemroot.childCount > 0) {
			for (int i = _itemroot.childCount - 1; i >= 0; i--) {
				GameObject.Destroy(_itemroot.GetChild (i).gameObject);
			}
		}
	}

	/// <summary>
	/// Needs Start to have run so _body is set.
	/// </summary>
	static public void start(){
		_body._seq = seqid.exec;
	}

	/// <summary>
	/// A time below zero, the default, uses the helper's full limit; e.g. h_04 gets 10 seconds.
	/// Calling again while the helper is active refreshes its timer.
	/// </summary>
	static public void setHelper(itemtype helperno,float time = -1){
		int n = (int)helperno - (int)itemtype.h_00;
		// Bookkeeping counters are raised only when the helper was idle, not on refresh; a timed
		// helper ends a little below zero.
		if (_helpertimer[n] <= 0) {
			switch (helperno) {
			case itemtype.h_00:
				scenemanager.writerecord().m_bookkeeping.addValue((int)bookkeepingid.totalbarrier,1);
				break;
			case itemtype.h_01:
				scenemanager.writerecord().m_bookkeeping.addValue((int)bookkeepingid.totalhbarrier,1);
				break;
			case itemtype.h_03:
				scenemanager.writerecord().m_bookkeeping.addValue((int)bookkeepingid.totalwing,1);
				break;
			}
		}

		_helpertimer [n] = (time < 0) ? _helperTimeLimit [n] : time;
		int k = 1 << n;
		gamemanager.setConditionFlag ((conditionflag)k);
		switch (helperno) {
		case itemtype.h_03:
			gamemanager.m_playerroot.setWarp(helperno);
			break;
		case itemtype.h_04:
			// Fever resets every slot timer to its fever interval, so items start coming faster at
			// once.
			for (int i = 0; i < _puttimer.Length; i++) {
				_puttimer [i] = _fevertimevalue [i];
			}
			gamemanager.gameVoice (gamevoiceid.fever);
			break;
		}

		ui.helperGauge (helperno, true);
		playerroot.helperEffect (helperno, true);

	}

	/// <summary>
	/// Clears the helper's flag bit and hides its gauge and effect. The warp helper also restores
	/// up speed 25 unless the player is dead.
	/// </summary>
	static public void stopHelper(itemtype helperno){
		int k = 1 << ((int)helperno - (int)itemtype.h_00);
		switch (helperno) {
		case itemtype.h_03:
			if (!gamemanager.checkConditionFlag (conditionflag.dead)) {
				gamemanager.m_playerroot.setUpSpeed (25f);
			}
			break;
		}
		gamemanager.unsetConditionFlag ((conditionflag)k);

		ui.helperGauge (helperno, false);
		playerroot.helperEffect (helperno, false);
	}

	/// <summary>
	/// Gauges hide at once, but flags stay set until Update in exec reaches each timer. For helpers
	/// 2 to 4 whose warning has not yet played, that pass also plays the fade-out.
	/// </summary>
	static public void cancelHelper(){
		for (int i = 0; i < helper_max; i++) {
			// A zero timer lets the next Update end each active helper through the normal path.
			_helpertimer [i] = 0;
			ui.helperGauge (itemtype.h_00 + i, false);
		}
	}

	/// <summary>
	/// True while the warp timer is above the 3-second warning window, so false during the braking
	/// phase.
	/// </summary>
	static public bool isWarping(){

		int i = (int)itemtype.h_03 - (int)itemtype.h_00;
		return _helpertimer [i] > HELPERWARNINGTIME;
	}

	static float[] _barrierdamage;
	static private float[] _puttimer;

	//衝撃吸収
	static public void barrierDamage(){
		// Covers h_00 and h_01 only. The first with time left loses one unit and absorbs the hit,
		// so h_01 at its limit of 4 absorbs four hits. A value of 0.5 would drop to -0.5 and be
		// clamped to 0.
		for (int i = itemtype.h_00 - itemtype.h_00; i <= itemtype.h_01 - itemtype.h_00; i++) {
			if(_helpertimer[i] > 0){
				_helpertimer[i]--;
				if(_helpertimer[i] < 0){
					_helpertimer[i] = 0;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Asks the UI to auto-use h_00, then h_01, stopping at the first that reports true.
	/// </summary>
	static public bool autoBarrier(){
		bool cancel = false;

		for (int i = 0; i < 2; i++) {
			cancel = ui.AutobarrierExec ((itemtype)(i + (int)itemtype.h_00));
			if (cancel) {
				break;
			}
		}

		return cancel;
	}

	static public void gameclear(){
		// Reaches the private clear through SendMessage on the manager's game object.
		_body.gameObject.SendMessage ("clear");
	}
}
