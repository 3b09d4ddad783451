/*
 * Spawns pickup effects from prefabs loaded once in Start, one per itemeffetid value below max,
 * each found by the enum value's name. create is static and uses the prefab array and transform
 * stored by Start, so it needs a live instance that has started. Each effect is parented under
 * that transform.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class itemeffect : MonoBehaviour {

	private static Object[] _prefab;
	private static Transform _mytrans;

	private gameseid _se;

	static private ExecuteEvents.EventFunction<IEffectMessage> ew;

	// Use this for initialization
	void Start () {
		int i = (int)itemeffetid.max;
		_mytrans = transform;
		_prefab = new Object[i];
		for (int j = 0; j < i; j++) {
			string file = "Prefabs/game/itemeffect/" + System.Enum.GetName(typeof(itemeffetid),j);
			_prefab[j] = Resources.Load(file);
		}
		scenemanager.unsetInitFlag ((int)gameinit.itemeffect);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	static public void create(itemeffetid effid){
		GameObject go = GameObject.Instantiate (_prefab [(int)effid], _mytrans.position, Quaternion.identity) as GameObject;
		go.transform.SetParent (_mytrans);

		//stripeでイベントが片方にしか飛ばないので、何でかわからないが上で掴まえてから投げる
		go.transform.GetChild(0).SendMessage("setse");
		ExecuteEvents.Execute<IEffectMessage>(go.transform.GetChild(0).gameObject,null,(x, y) => x.effse());
	}
}
