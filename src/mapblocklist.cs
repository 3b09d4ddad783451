/*
 * Holds the map block and decoration tables and indexes blocks by their entry and exit values.
 * init drops entries with a negative index, builds the lookup lists, loads every prefab and splits
 * blocking decorations off. getBlockIndexList then chooses among three lists by difficulty tier
 * and by a safe-block counter that checkSafeBlock keeps up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class mapblockelement{
	public int index;		//phpで登録したひも付きindex
	public int front;		//入力
	public int end;			//出力
	public int route;		//ルート
	public string name;		//prefab名

	private Object prefab = null;

	public void load(int area){
		string strdir = string.Format("Prefabs/game/map/{0}",name);
		prefab = Resources.Load (strdir);
	}

	public Object getPrefab(){
		return prefab;
	}

}

[System.Serializable]
public class mapdecorate{
	public int index;
	public int size;
	public string type;
	public string name;
	public bool through;
	private Object prefab;
	public void setPrefab(Object data){
		prefab = data;
	}
	public Object getPrefab(){
		return prefab;
	}
}

[System.Serializable]
public class mapblocklist{
	const int SAFEROUTE = 7;

	public List<mapblockelement> data;
	public List<mapdecorate> decorate;

	private List<mapdecorate> barricade;

	/// <summary>
	/// level2 holds all blocks keyed by front, level1 keeps routes 0, 1, 2 and 4, and level0 keeps
	/// route 0 only; values are indices into data.
	/// </summary>
	private Dictionary<int,ArrayList> level2list;
	private Dictionary<int,ArrayList> level1list;
	private Dictionary<int,ArrayList> level0list;

	private Dictionary<int,ArrayList> reverselist;

	/// <summary>
	/// Remaining blocks to draw from level0; init starts it at 8.
	/// </summary>
	private int safeblockcount;

	int blocklevel;

	public void divideBarricade(){
		barricade = new List<mapdecorate>();
		// Walks backward so removing from decorate skips no entries; barricade ends up in reverse
		// order.
		for (int i = decorate.Count - 1; i >= 0; i--) {
			if(!decorate[i].through){
				barricade.Add(decorate[i]);
				decorate.Remove(decorate[i]);
			}
		}
	}

	public ArrayList getBlockIndexList(int frontno,int difficulty){

		ArrayList al;

		// Fronts 1 and 2 draw from level0 while the safe counter is positive or the tier is 0;
		// these are the only keys level0list holds.
		if (frontno < 3 && (safeblockcount > 0 || blocklevel == 0)) {
			al = level0list [frontno];

			int lv = 1;
			// Tier from the level table: 0 without barricademap, 2 with clack, else 1. It is set
			// after the list is chosen, so it takes effect on the next call.
			if( !gamemanager.checkLevelTable( levelobject.barricademap ) ){
				lv = 0;
			} else if (gamemanager.checkLevelTable (levelobject.clack)){
				lv = 2;
			}
			if(lv != blocklevel ){
				blocklevel = lv;
			}
		} else {

			if( blocklevel == 2 ){
				al = level2list [frontno];
			}else{
				al = level1list [frontno];
			}
		}

		return al;
	}

	public ArrayList getReverseBlockIndexList(int endno){
		return reverselist [endno];

	}

	public void checkSafeBlock(mapblockelement me,int minsafecount,int maxsafecount,bool bClear){

		if (safeblockcount == 0) {
			if (me.end < 3 && me.route > 0) {
				// Range excludes its max, so max + 1 makes max reachable; e.g. 2 and 4 give 2 to
				// 4. A max of 1 or less gives exactly 1.
				safeblockcount = (maxsafecount>1)? Random.Range (minsafecount, maxsafecount + 1) : 1;
			}
		} else if (safeblockcount > 0 && me.route == 0 && !bClear) {
			safeblockcount--;
		}
	}

	public void init(int area){
		level2list = new Dictionary<int, ArrayList> ();
		reverselist = new Dictionary<int, ArrayList> ();

		safeblockcount = 8;

		// Negative-index entries are removed before any index is stored, so stored indices refer
		// to the list after removal.
		data.RemoveAll (m => m.index < 0);
		// Walks backward, so each list holds indices in descending order.
		for (int i = data.Count - 1; i >= 0; i--) {
			if (!level2list.ContainsKey (data [i].front)) {
				ArrayList list = new ArrayList ();
				list.Add (i);
				level2list.Add (data [i].front, list);
			} else {
				level2list [data [i].front].Add (i);
			}

			int key = data [i].end;
			// Exits above 2 map back to the blocks that end there.
			if (key > 2) {
				if (!reverselist.ContainsKey (key)) {
					ArrayList list = new ArrayList ();
					list.Add (i);
					reverselist.Add (key, list);
				} else {
					reverselist [key].Add (i);
				}
			}
		}

		level0list = new Dictionary<int,ArrayList> ();
		level1list = new Dictionary<int,ArrayList>();

		// Exits 1 and 2 are filled only from route-0 blocks entering on front 1 or 2.
		for (int i = 1; i < 3; i++) {
			reverselist.Add (i,new ArrayList());
		}

		for (int i = 1; i < 3; i++) {
			ArrayList llevel0 = new ArrayList ();
			level0list.Add (i, llevel0);

			ArrayList llevel1 = new ArrayList ();
			level1list.Add (i, llevel1);

			// Fronts 1 and 2 must each have at least one block, or this lookup throws
			// KeyNotFoundException.
			foreach (int j in level2list[i]) {
				if (data [j].route == 0) {
					level0list [i].Add (j);
					level1list [i].Add (j);
					reverselist [data [j].end].Add (j);
				} else if (data [j].route == 1 || data [j].route == 2 || data [j].route == 4) {
					level1list[i].Add(j);
				}
			}
		}

		foreach (mapblockelement m in data) {
			m.load (area);
		}

		foreach (mapdecorate m in decorate) {
			string strdir = string.Format("Prefabs/game/decoration/{1}",area,m.name);
			m.setPrefab(Resources.Load (strdir));
		}

		divideBarricade ();
	}

	public List<mapdecorate> getBarricade(){
		return barricade;

	}

}
