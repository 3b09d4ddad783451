/*
 * Keeps one persistent ads object that swaps network-specific banner and interstitial prefabs and
 * holds the status that video callbacks report. The first instance becomes the static instance,
 * survives scene loads and gets an analytics child. Each ShowBanner_ method disposes and destroys
 * the current banner before loading a new prefab from Resources/Ads. The AMoAd, i-mobile and Nend
 * interstitials are swapped the same way, but without a Dispose message. FlagUnityAds decides from
 * a caller's count when a video is due.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Monetization;
using SelderiaLib;
using UnityEngine.Advertisements;

public class AdsControll : MonoBehaviour
{
	AdsEvent _interEvent;

	/// <summary>
	/// Both branches return the stored value, so the getter acts as a plain read.
	/// </summary>
	public AdsEvent InterEvent {
		get {
			if (_interEvent != AdsEvent.done && _interEvent != AdsEvent.showing) { 
				return _interEvent; 
			} else {
				return _interEvent;
			}	
		}
		set { _interEvent = value; }
	}


	AdsEvent _vidEvent;

	public AdsEvent VidEvent {
		get {
			if (_vidEvent != AdsEvent.done && _vidEvent != AdsEvent.showing) { 
				return _vidEvent; 
			} else {
				return _vidEvent;
			}	

		}
		set { _vidEvent = value; }
	}

	AdsEvent _bannerEvent;

	public AdsEvent BannerEvent {
		get { return _bannerEvent; }
		set { _bannerEvent = value; }
	}

	/// <summary>
	/// The threshold that FlagUnityAds draws and compares the caller's count against.
	/// </summary>
	int setTimeUniAd;

	public static AdsControll instance;
	GameObject nowViewBanner;
	GameObject nowViewInter;

	void Awake () {
		// The first AdsControll keeps the role; a duplicate destroys only its own component,
		// leaving its GameObject in place.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
			gameObject.name = "ads"; 

			var prefab = Resources.Load ("Analytics/analytics");
			var obj = Instantiate (prefab) as GameObject; 
			obj.gameObject.name = "analytics"; 
			obj.transform.SetParent(gameObject.transform);
				
		} else {
			Destroy (this);
		}
	}

	/// <summary>
	/// Returns a new copy of the Resources prefab Ads/ads without checking for an existing
	/// instance.
	/// </summary>
	public static GameObject InitAds ()
	{
		var prefab = Resources.Load ("Ads/ads");
		var obj = Instantiate (prefab) as GameObject;
		return obj;
	}

	#region AMoAdBanner
	public void ShowBanner_AMoAd ()
	{
		// SendMessage reaches the manager's Dispose, so the network releases its banner before the
		// GameObject is destroyed.
		if (nowViewBanner != null) {
			nowViewBanner.SendMessage ("Dispose");
			Destroy (nowViewBanner);
		}
		nowViewBanner = Instantiate (Resources.Load ("Ads/AMoAdBanner"))as GameObject;
		nowViewBanner.name = "AMoAdBanner";
		nowViewBanner.transform.parent = gameObject.transform;	
		nowViewBanner.GetComponent <AMoAdBannerManager> (). ShowAMoAdBanner ();
	}
	#endregion

	#region iMobileBanner
	public void ShowBanner_iMobile ()
	{
		if (nowViewBanner != null) {
			nowViewBanner.SendMessage ("Dispose");
			Destroy (nowViewBanner);
		}
		nowViewBanner = Instantiate (Resources.Load ("Ads/iMobileBanner"))as GameObject;
		nowViewBanner.name = "iMobileBanner";
		nowViewBanner.transform.parent = gameObject.transform;	
		nowViewBanner.GetComponent <iMobileBannerManager> (). ShowiMobileBanner ();
	}
	#endregion

	#region NendBanner
	public void ShowBanner_NendAd ()
	{
		if (nowViewBanner != null) {
			nowViewBanner.SendMessage ("Dispose");
			Destroy (nowViewBanner);
		}
		nowViewBanner = Instantiate (Resources.Load ("Ads/NendAdBanner"))as GameObject;
		nowViewBanner.name = "NendAdBanner";
		nowViewBanner.transform.parent = gameObject.transform;	
		nowViewBanner.GetComponent <NendAdBannerManager> (). ShowNendAdBanner ();
	}
	#endregion

	#region InterstitialAd
	public void ShowInter_AMoAd ()
	{
		// The old interstitial is destroyed without a Dispose message, unlike banners.
		if (nowViewInter != null) {
			Destroy (nowViewInter);
		}
		nowViewInter = Instantiate (Resources.Load ("Ads/AMoAdInter"))as GameObject;
		nowViewInter.name = "AMoAdInter";
		nowViewInter.transform.parent = gameObject.transform;
		nowViewInter.GetComponent <AMoAdInterManager> (). ShowAMoAdInter ();
	}
	#endregion

	#region InterstitialAd
	public void ShowInter_iMobile ()
	{
		if (nowViewInter != null) {
			Destroy (nowViewInter);
		}
		nowViewInter = Instantiate (Resources.Load ("Ads/iMobileInter"))as GameObject;
		nowViewInter.name = "iMobileInter";
		nowViewInter.transform.parent = gameObject.transform;
		nowViewInter.GetComponent <iMobileInterManager> (). ShowiMobileInter ();
	}
	#endregion

	#region InterstitialAd
	public void ShowInter_NendAd ()
	{
		if (nowViewInter != null) {
			Destroy (nowViewInter);
		}
		nowViewInter = Instantiate (Resources.Load ("Ads/NendAdInter"))as GameObject;
		nowViewInter.name = "NendAdInter";
		nowViewInter.transform.parent = gameObject.transform;
		nowViewInter.GetComponent <NendAdInterManager> (). ShowNendAdInter ();
	}
	#endregion

	/// <summary>
	/// While true, the next FlagUnityAds call draws a new threshold.
	/// </summary>
	bool clearUniAd = true;

	public bool FlagUnityAds (int count)
	{

		// Example: a draw of 0 picks a threshold from 3 to 7 (the int Range max is exclusive), and
		// a draw of 1 fixes it at 10. With threshold 5, counts 0 to 4 return false, while a count
		// of 5 returns true and sets up a fresh draw.
		if (clearUniAd) {
			int random = Random.Range (0, 2);
			if (random == 0) {
				setTimeUniAd = Random.Range (3, 8);
			} else {
				setTimeUniAd = 10;
			}
			clearUniAd = false;
		}

		if (count >= setTimeUniAd) {
			clearUniAd = true;
			return true;
		} else {
			return false;
		}
	}

	#region VideoAd
	public void ShowVid_UnityAds ()
	{
		// Uses the first UnityAdsVideoManager found on this object or its children.
		GetComponentInChildren<UnityAdsVideoManager> ().Show ();
	}
	#endregion

	#region MediationAd

	public void ShowBanner_Mediation ()
	{
		if (nowViewBanner != null) {
			nowViewBanner.SendMessage ("Dispose");
			Destroy (nowViewBanner);
		}
		nowViewBanner = Instantiate (Resources.Load ("Ads/AdMobBanner"))as GameObject;
		nowViewBanner.name = "AdMobBanner";
		nowViewBanner.transform.parent = gameObject.transform;
		nowViewBanner.GetComponent <AdMobBannerManager> ().Show ();
	}

	public void ShowInter_Mediation ()
	{
		var o = GetComponentInChildren<AdMobInterManager> ();
		o.Show ();
	}
	#endregion

	#region Add Close
	public void DelBanner ()
	{
		if (nowViewBanner != null) {
			nowViewBanner.SendMessage ("Dispose");
			Destroy (nowViewBanner);
		}
	}

	/// <summary>
	/// A parameterless method named Destroy, not a Unity message; it repeats DelBanner's cleanup.
	/// </summary>
	void Destroy ()
	{
		if (nowViewBanner != null) {
			nowViewBanner.SendMessage ("Dispose");
			Destroy (nowViewBanner);
		}
	}
	#endregion
}
