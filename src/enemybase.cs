/*
 * Spawns and runs enemies. enemydata describes one kind, loads its prefab from
 * Prefabs/game/enemy/<name> on the first create, instantiates it and sends baseinit with itself.
 * enemybase keeps that data, turns its icon to face the camera, and destroys itself once it is
 * five units below the player. When it touches the player's itemcollision collider, it either
 * requests a fall or kills the player unless a barrier takes the hit.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class enemydata {
	public int index;
	public string name;
	public float damage;
	public int level;
	public int random;

	private Object prefab;
	public void load() {
		string path = string.Format("Prefabs/game/enemy/{0}" , name);
		prefab = Resources.Load(path);
	}

	public GameObject create(Vector3 pos) {
		// The load runs only when no prefab is held yet, so later creates reuse it.
		if(prefab == null) {
			load();
		}
		GameObject obj  = Object.Instantiate( prefab , pos , Quaternion.identity ) as GameObject;
		obj.SendMessage("baseinit",this);
		return obj;
	}
}

[System.Serializable]
public class enemydic {
	public List<enemydata> list;
}

public class enemybase : MonoBehaviour {
	static private int uniquecnt = 0;
	public int m_uniqueid;
	enemydata info;
	bool isRendering;
	public enemyeffectid effect;

	void Start () {}

	public bool BaseUpdate() {
		//Cameraの向きを常に正面に持ってくる処理
		Transform cam = scenemanager.getCameraTrans();
		Transform icon = transform.GetChild(0);
		icon.LookAt(
			icon.position+cam.rotation*Vector3.back,
			cam.rotation*(Vector3.up * 270.0f)
		);
		

		//これは画面外判定
		if( transform.position.y +5 < playerroot.getPosY() ) {
			baseterm();
			Destroy(gameObject);
			return false;
		}

		return true;
	}

	public bool runcheck() {
		return true;
	}

	public void baseinit(enemydata ed) {
		info = ed;
		// The counter is static, so ids count up across all enemies from 1.
		m_uniqueid = ++uniquecnt;
		isRendering = false;
	}


	private void OnTriggerEnter(Collider other) {
		if(other.CompareTag("itemcollision")) {
			if(gamemanager.checkConditionFlag(conditionflag.disableenemyhit)) {				
				return;
			}
			if(info.damage <= 0f) {
				return;
			}
			// For example, damage 20 requests a fall of 20, while damage 150 is absorbed by an
			// active barrier or by autoBarrier, and otherwise kills the player.
			if( info.damage < 100.0f ) {
				playerroot.requestFall(info.damage);
			} else {
				//問答無用エネミーの場合は高い値が入ってる
				if(gamemanager.checkConditionFlag(conditionflag.barrier)) {
					itemmanager.barrierDamage();
					return;
				} else {
					if(itemmanager.autoBarrier()) {
						return;
					}

					gamemanager.m_playerroot.setDead();
					if(effect != enemyeffectid.none) {
						gamemanager.m_playerroot.enemyEffectPlay(effect);
					}
				}
			}
		}
	}
	private void OnDisable() {
		iTween.Stop(gameObject);
	}
	public void baseterm() {
		iTween.Stop(gameObject);
	}

	void OnWillRenderObject() {
        isRendering = true;
	}
}
