/*
 * Sets up one shop list entry from a shopdata record and makes it open the confirmation flow when
 * pressed. init stores the record, fills the named children (icon, name, price with currency icon,
 * info, set count) and attaches a click listener. onClick sends confirmStart with the stored
 * record to the object from getRoot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class itemplate : MonoBehaviour {

	shopdata _data;

	[SerializeField]
	private Sprite[] priceicon;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void init(shopdata data){
		_data = data;
		foreach(Transform child in this.transform){
			switch (child.name) {
			case "icon":
				child.gameObject.GetComponent<UnityEngine.UI.Image>().sprite=data.getIconSprite();
				break;
			case "itemname":
				child.gameObject.GetComponent<UnityEngine.UI.Text>().text=data.name;
				break;
			case "price":
				string buf;
				Image mark = child.GetChild(0).GetComponent<UnityEngine.UI.Image>();
				if(data.storeid.Substring(0,8) != "notpurch"){
					if(WelrenoStoreScript.instance.isInitSoomla){
						buf = WelrenoStoreScript.instance.GetPrice(data.storeid);
					}else{
						buf = data.coin.ToString();
					}
					mark.sprite = priceicon[1];
				}else{
					buf = data.coin.ToString();
					mark.sprite = priceicon[0];
				}
				child.gameObject.GetComponent<UnityEngine.UI.Text>().text=buf;
				break;
			case "info":
				child.gameObject.GetComponent<UnityEngine.UI.Text>().text=data.info;
				break;
			case "itemnum":
				// Single items and takei show a full-width space; e.g. num 5 shows "5個セット".
				string idoku = (data.item != (int)stockitemid.takei && data.num>1)?data.num.ToString()+"個セット":"　";
				child.gameObject.GetComponent<UnityEngine.UI.Text>().text=idoku;
				break;
			}
		}
		Button myButton = this.GetComponent<Button>();
		// Each init call adds one more listener to the button.
		myButton.onClick.AddListener(()=>{onClick();});
	}

	void onClick(){
		_data.getRoot().SendMessage("confirmStart",_data);
	}

}
