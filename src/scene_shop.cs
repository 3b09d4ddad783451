using UnityEngine;

/// <summary>
/// Shop scene: an item plate for each row of the "shop" XML; a plate's click opens the confirm
/// window on its item.
/// </summary>
public class scene_shop : MonoBehaviour
{
	GameObject _confirm;

	// Use this for initialization
	void Start ()
	{
		scenemanager.sceneSet(sceneid.shop, true);
		scenemanager.SetFadeSpeed(0.5f);
		scenemanager.setInitFlag(1 << (int)shopinit.scene);
		_confirm = GameObject.Find("confirmwindow");
	}

	// Update is called once per frame
	void Update ()
	{
		if(scenemanager.checkInitFlags(1 << (int)shopinit.scene) && scenemanager.readrecord() != null) {
			shopdictionary dict = utility.XmlUtil.Deserialize<shopdictionary>("shop");
			Transform root = GameObject.Find("itemlist").transform;
			Object prefab = Resources.Load("Prefabs/shop/itemplate");
			foreach(shopdata data in dict.data) {
				GameObject obj = Instantiate(prefab) as GameObject;
				obj.transform.SetParent(root);
				obj.SendMessage("init", data);
			}
			_confirm.SetActive(false);
			scenemanager.unsetInitFlag((int)shopinit.scene);
		}
	}

	/// <summary>
	/// Sent by an item plate.
	/// </summary>
	void confirmStart(shopdata data)
	{
		_confirm.SetActive(true);
		_confirm.SendMessage("init", data);
	}
}
