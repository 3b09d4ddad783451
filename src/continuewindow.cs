/*
 * Continue dialog shown on game over, offering four choices: spend a stocked maseki, buy one
 * through the Soomla store, watch a Unity ad, or quit to results. Start wires each child of
 * "button" by its name and bumps a stored game-over counter. Button handlers only move _seq, and
 * Update polls the store or the ad service for the outcome. While a purchase or ad is pending,
 * buttonActive(false) disables the buttons and raises the front blocker. The success paths call
 * gamemanager.setContinue and destroy the dialog's parent.
 */
using UnityEngine;
using Soomla.Store;

public class continuewindow:MonoBehaviour {
	
	int _masekinum;
	bool bAdmovie = false;
	public enum seq {
		inputwait,
		buystart,
		buywait,
		adwait,
		errorwait,
	}
	seq _seq;
	GameObject _errordialog;

	// Use this for initialization
	void Start () {
		
		RectTransform rTransform = (RectTransform)transform.parent;
		rTransform.anchoredPosition = transform.parent.position;
		_masekinum = updateMasekiCount();
		// The counter is incremented here and written back at the end of Start, and the ad branch
		// resets it to 0 when it offers an ad.
		int gameovercount = scenemanager.readrecord().m_gamesetting.gameovercount;
		++gameovercount;

		foreach(Transform child in transform.FindChild("button")) {
			GameObject obj = child.gameObject;

			var button = obj.GetComponent<UnityEngine.UI.Button>();

			switch(obj.name) {
			  case "consume":
				// With stock, the button spends one directly. With none, it starts a purchase, but
				// only once the store reports Soomla initialized, and otherwise the click does
				// nothing.
				if(_masekinum > 0) {
					button.onClick.AddListener(() => {
						gamemanager.setContinue();
						// Spends one maseki by reading the record and writing back the value minus
						// 1, and the label is refreshed afterwards.
						scenemanager.writerecord().m_stockitem.setValue(
							stockitemid.maseki,
							scenemanager.readrecord().m_stockitem.getValue(stockitemid.maseki) - 1
						);
						//魔石が減ったケース
						updateMasekiCount();
						GameObject.Destroy(transform.parent.gameObject);
						soundmanager.systemsePlay(systemseid.ok,soundchannelid.oneshot);
						scenemanager.writerecord().m_bookkeeping.addValue((int)bookkeepingid.totalmaseki,1);
					});
					child.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "復活する";
				}
				else {
					button.onClick.AddListener(() => {
						if(WelrenoStoreScript.instance != null && WelrenoStoreScript.instance.isInitSoomla) {
							buttonActive(false);
							_seq = seq.buystart;
						}
					});
					child.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "購入で即復活";
				}
				break;
			  case "exit":
				button.onClick.AddListener(() => {
					gamemanager.m_gameseq = gameseq.resultstart;
					GameObject.Destroy(transform.parent.gameObject);
					soundmanager.systemsePlay(systemseid.ok,soundchannelid.oneshot);
				});
				break;
			  case "ad":
				// The ad button is hidden when the ads controller declines for this game-over
				// count, and buttonActive skips hidden buttons so it stays off.
				if(AdsControll.instance.FlagUnityAds(gameovercount)) {
					gameovercount = 0;
						button.onClick.AddListener(() => {
							AdsControll.instance.ShowVid_UnityAds();
							buttonActive(false);
							_seq = seq.adwait;

					});
				} else {
					child.gameObject.SetActive(false);
				}
				break;
			}
		}
		_seq = seq.inputwait;
		buttonActive(true);
		scenemanager.writerecord().m_gamesetting.gameovercount = gameovercount;		


		WelrenoStoreScript.instance.InitPurchaseEvent();
		// The error dialog is taken as the parent's third child and starts hidden.
		_errordialog = transform.parent.GetChild(2).gameObject;
		_errordialog.SetActive(false);
	}

	void Update () {
		switch(_seq) {
		  case seq.buystart:
			// BuyItem is sent once, and moving straight to buywait keeps the request from
			// repeating every frame.
			WelrenoStoreScript.instance.BuyItem("item_maseki");
			_seq = seq.buywait;
			break;
		  case seq.buywait:
			var ev = WelrenoStoreScript.instance.GetPurchaseEvent();
			switch(ev) {
			  case purchEvent.succes:
				scenemanager.setFrontBlocker(false);
				// On success the bought item is taken back out of the store inventory at once and
				// the continue is applied directly.
				StoreInventory.TakeItem("item_maseki",1);
				WelrenoStoreScript.tempPurchID = null;
				gamemanager.setContinue();
				GameObject.Destroy(transform.parent.gameObject);
				_seq = seq.inputwait;
				break;
			  case purchEvent.error:
				// The error dialog stays up in errorwait until any left mouse click dismisses it
				// and re-enables the buttons.
				_errordialog.SetActive(true);
				WelrenoStoreScript.tempPurchID = null;
				_seq = seq.errorwait;
				break;
			  case purchEvent.cancel:
				buttonActive(true);
				_seq = seq.inputwait;
				WelrenoStoreScript.tempPurchID = null;
				break;
			}
			break;
		  case seq.adwait:
			// Events other than those listed leave _seq at adwait, so polling continues on the
			// next frame.
			switch(AdsControll.instance.VidEvent) {
			
			  case AdsEvent.alldone:
				gamemanager.setContinue();
				GameObject.Destroy(transform.parent.gameObject);
				_seq = seq.inputwait;
				break;
			  case AdsEvent.skip:
			  // A skipped ad or no event returns to input without granting the continue.
			  case AdsEvent.none:
				buttonActive(true);
				_seq = seq.inputwait;
				break;
			}
			break;
		  case seq.errorwait:
			if(Input.GetMouseButtonDown(0)) {
				buttonActive(true);
				_errordialog.SetActive(false);
				_seq = seq.inputwait;
			}
			break;
		}
	}

	/// <summary>
	/// Reads the stocked maseki count, writes it into the text/num label and returns it.
	/// </summary>
	int updateMasekiCount() {
		int num = scenemanager.readrecord().m_stockitem.getValue(stockitemid.maseki);
		transform.FindChild("text").FindChild("num").gameObject.GetComponent<UnityEngine.UI.Text>().text
			= "魔石所有数　　" + num.ToString()+"個";
		return num;
	}


	/// <summary>
	/// A true value enables the buttons and lowers the front blocker. Only active buttons are
	/// touched, so a hidden ad button is never re-enabled.
	/// </summary>
	void buttonActive(bool sw) {
		scenemanager.setFrontBlocker(!sw);
		Transform bt = transform.FindChild("button");
		foreach(Transform child in bt) {
			if(child.gameObject.activeSelf) {
				child.GetComponent<UnityEngine.UI.Button>().interactable = sw;
			}
		}
	}
}
