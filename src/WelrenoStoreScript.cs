using UnityEngine;
using Soomla.Store;

/// <summary>
/// The game's store over Soomla. It keeps the state of the last purchase for its callers to poll,
/// and leaves a bought item's store id in tempPurchID until scenemanager credits it.
/// </summary>
public class WelrenoStoreScript : MonoBehaviour
{
	public static WelrenoStoreScript instance;
	public static string tempPurchID;

	public bool isInitSoomla;
	purchEvent _purchEvent;

	/// <summary>
	/// Makes the store object; scenemanager keeps it under itself.
	/// </summary>
	public static GameObject InitSoomla()
	{
		GameObject obj = new GameObject("shop");
		obj.AddComponent<WelrenoStoreScript>();
		return obj;
	}

	void Awake()
	{
		instance = this;
		StoreEvents.OnSoomlaStoreInitialized += onStoreInitialized;
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
		StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;
		SoomlaStore.Initialize();
	}

	public string GetPrice(string storeid)
	{
		return StoreInfo.GetPrice(storeid);
	}

	public void InitPurchaseEvent()
	{
		_purchEvent = purchEvent.none;
	}

	public void BuyItem(string storeid)
	{
		_purchEvent = purchEvent.started;
		StoreInventory.BuyItem(storeid);
	}

	public purchEvent GetPurchaseEvent()
	{
		return _purchEvent;
	}

	void onStoreInitialized()
	{
		isInitSoomla = true;
	}

	void onMarketPurchase(string storeid)
	{
		tempPurchID = storeid;
		_purchEvent = purchEvent.succes;
	}

	void onMarketPurchaseCancelled(string storeid)
	{
		_purchEvent = purchEvent.cancel;
	}

	void onUnexpectedStoreError(string message)
	{
		_purchEvent = purchEvent.error;
	}
}
