/*
 * Loads the enemy definitions from the "enemy" XML and builds per-difficulty enemy tables through
 * gamemanager. While the game is playing, it spawns an enemy ahead of the player at growing
 * distances. The first spawn mark is at 20 to 27, and each time the player passes the mark it
 * moves on by a further 40 to 70. It also offers a static helper that spawns a random enemy under
 * a block, and gameclear, which destroys every child of enemyroot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static utility;

public class enemy : MonoBehaviour {
public static enemydic m_dic = null;
public static Dictionary<string,Sprite> m_imageDic = null;
float _nextdist;
	// Use this for initialization
	void Start () {
		m_dic = XmlUtil.Deserialize<enemydic>("enemy");

		foreach (enemydata p in m_dic.list) {
			p.load();
		}

		_nextdist = 20 + UnityEngine.Random.Range(0,8);
		gamemanager.createLevelTable(levelelements.enemy, ref _enemytable);

		// Clears the enemy init flag once the data and the table are ready.
		scenemanager.unsetInitFlag((int)gameinit.enemy);
	}

	int[] appearrange;
	List<ArrayList> _enemytable;

	// Update is called once per frame
	void Update () {
		if (gamemanager.m_gameseq != gameseq.play) {
			return;
		}

		if (_enemytable[gamemanager.m_difficulty].Count == 0) {
			return;
		}

		if (gamemanager.checkClearBlock(map.m_currentBlock,10)) {
			return;
		}

		// Nothing happens until the player's y passes _nextdist; the mark then advances and put
		// spawns at the new value.
		if (playerroot.getPosY() <= _nextdist) {
			return;
		}

		_nextdist += 30 + UnityEngine.Random.Range(10.0f,40.0f);
		put();
	}
	
	void OnDestroy() {
		m_dic = null;
		m_imageDic = null;
		_enemytable = null;
	}

	public static void init() {
		m_dic = XmlUtil.Deserialize<enemydic>("enemy");
	}

	public void put() {
		int count = 1;

		for (int i = 0;i < count;i++) {
			int c = _enemytable[gamemanager.m_difficulty].Count;
			int enemyid = -1;

			// Walks the table in order and rolls a fresh 0 to 9999 for each entry. The first entry
			// whose random weight beats its roll wins, so earlier entries are favoured; for
			// example, a weight of 2500 gives a 25 percent chance at its turn.
			for (int k = 0;k < c;k++) {
				int r = UnityEngine.Random.Range(0,10000);
				int ei = (int)_enemytable[gamemanager.m_difficulty][k];

				if (m_dic.list[ei].random > r) {
					enemyid = ei;
					break;
				}
			}
			// No entry won its roll, so nothing spawns this time.
			if (enemyid < 0) {
				return;
			}

			int  n = enemyid;
			enemydata enemy_data =  m_dic.list[n];
			GameObject newobj = enemy_data.create(new Vector3(0,_nextdist,-3.0f));
			newobj.name = enemy_data.name;
			newobj.transform.SetParent(this.transform);
		}
	}

	// どこかのブロックオブジェクトに敵を生成
	// テスト用にとりあえちゃん親にしてみる
	public static void putEnemy(GameObject blockobj) {
		GameObject enemyparent = new GameObject();
		enemyparent.name = "enemy";
		enemyparent.transform.SetParent(blockobj.transform);
		enemyparent.transform.position = new Vector3(0,0,0);

		int count = 1;
		float z = UnityEngine.Random.Range(3.0f,5.0f);
		for (int i = 0;i < count;i++) {
			// Picks uniformly from the whole list, ignoring the difficulty tables.
			int n = UnityEngine.Random.Range(0,m_dic.list.Count);
			enemydata enemy_data =  m_dic.list[n];
			GameObject newobj = enemy_data.create(new Vector3(0,z+blockobj.transform.position.y,-3.0f));
			newobj.name = enemy_data.name;
			newobj.transform.SetParent(enemyparent.transform);
		}
	}

	public static void gameclear() {
		Transform tf = GameObject.Find("enemyroot").transform;
		if (tf.childCount > 0) {
			// Destroys the children from last to first.
			for (int i = tf.childCount-1;i >= 0;i--) {
				Object.Destroy(tf.GetChild(i).gameObject);
			}
		}
	}
}
