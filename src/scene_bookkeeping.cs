using UnityEngine;

/// <summary>
/// Bookkeeping scene: a plate for each record, labelled from the "bookkeeping" XML. tombo clears
/// its own init flag.
/// </summary>
public class scene_bookkeeping : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		scenemanager.sceneSet(sceneid.bookkeeping, true);
		scenemanager.SetFadeSpeed(0.5f);
		scenemanager.setInitFlag((int)bookkeepinginit.max);
	}

	// Update is called once per frame
	void Update ()
	{
		if(scenemanager.checkInitFlags(1 << (int)bookkeepinginit.scene) && scenemanager.readrecord() != null) {
			bookkeepingdictionary dict = utility.XmlUtil.Deserialize<bookkeepingdictionary>("bookkeeping");
			Transform root = GameObject.Find("platelist").transform;
			Object prefab = Resources.Load("Prefabs/bookkeeping/plate");
			foreach(bookkeepingformat bf in dict.data) {
				bf.setValue(scenemanager.readrecord().m_bookkeeping.getValue(bf.index));
				GameObject obj = Instantiate(prefab) as GameObject;
				obj.transform.SetParent(root);
				obj.SendMessage("init", bf);
			}
			scenemanager.unsetInitFlag((int)bookkeepinginit.scene);
		}
	}
}
