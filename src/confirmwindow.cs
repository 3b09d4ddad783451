/*
 * Fills a purchase confirmation dialog from one shopdata record. init walks the dialog's first
 * child by child name, setting the icon and, inside confirmtext, the name, the price with its
 * currency icon, the description and the player's stock read from the saved record. Start runs the
 * shared commondialog setup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class confirmwindow : commondialog {

	[SerializeField]
	private Sprite[] priceicon;

	// Use this for initialization
	void Start () {
		baseinit();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void init(shopdata data){
		string buf;
		foreach(Transform child in this.transform.GetChild(0)){
			int sk = scenemanager.readrecord().m_stockitem.getValue((stockitemid)data.item);
			switch (child.name) {
			case "confirmicon":
				child.gameObject.GetComponent<UnityEngine.UI.Image>().sprite=data.getIconSprite();
				break;
			case "confirmtext":
				foreach(Transform child2 in child){
					switch (child2.name) {
					case "confirmname":
						buf=data.name;
						// E.g. num 3 appends "3個セット" (a set of 3); takei items and single items
						// show the bare name.
						if(data.item != (int)stockitemid.takei && data.num>1){
							buf=buf+"　"+data.num+"個セット";
						}
						child2.gameObject.GetComponent<UnityEngine.UI.Text>().text=buf;
						break;
					case "confirmprice":
						int index=0;
						// Ids starting with notpurch show coin with priceicon[0]; others show the
						// store price, or coin before the store is initialized, with priceicon[1].
						if(data.storeid.Substring(0,8) != "notpurch"){
							if(WelrenoStoreScript.instance.isInitSoomla){
								buf = string.Format("{0}", WelrenoStoreScript.instance.GetPrice(data.storeid));
							}else{
								buf = string.Format("{0}", data.coin);
							}
							index = 1;
						}else{
							buf = string.Format("{0}", data.coin);
							index = 0;
						}
						child2.gameObject.GetComponent<UnityEngine.UI.Text>().text=buf;
						child2.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite=priceicon[index];
						break;
					case "confirminfo":
						buf=data.info;
						child2.gameObject.GetComponent<UnityEngine.UI.Text>().text=buf;
						break;
					case "confirmstock":
						child2.gameObject.GetComponent<UnityEngine.UI.Text>().text="所持数 "+sk;
						break;
					}
				}
				break;
			}
		}
	}
}
