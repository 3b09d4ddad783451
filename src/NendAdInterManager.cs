/*
 * Loads and shows one Nend interstitial through the plugin's shared NendAdInterstitial instance,
 * with a child prefab marking that a request is in progress. ShowNendAdInter sets the Android
 * keys, creates the child, starts a load and subscribes the handlers; a successful load shows the
 * ad at once. The handlers ignore other spot ids, and destroy the child on a failed load, a failed
 * show or a handled click. They raise EventShowFailed or EventClicked for callers. Show displays
 * an ad only after a load has succeeded.
 */
using UnityEngine;
using NendUnityPlugin.AD;
using NendUnityPlugin.Common;
using System;

public class NendAdInterManager : MonoBehaviour
{
	private const string ANDROID_API = "YOUR_NEND_ANDROID_API_KEY";
	private const string ANDROID_SPOT = "YOUR_NEND_ANDROID_SPOT_ID";

	private const string IOS_API = "YOUR_NEND_IOS_API_KEY";
	private const string IOS_SPOT = "YOUR_NEND_IOS_SPOT_ID";
	private bool isShow;
	private string apiKey = string.Empty;
	private string spotID = string.Empty;

	/// <summary>
	/// These are static, so subscriptions are shared across instances; the empty delegate lets them
	/// be invoked with no subscribers.
	/// </summary>
	public static Action EventClicked = delegate {
	};
	public static Action EventShowFailed = delegate {
	};

	GameObject childObj;

	void Start ()
	{
	}

	/// <summary>
	/// Detaches from the shared instance so that it does not call back into a destroyed component.
	/// </summary>
	void OnDestroy ()
	{
		NendAdInterstitial.Instance.AdLoaded -= OnFinishLoadInterstitialAd;
		NendAdInterstitial.Instance.AdShown -= OnShowInterstitialAd;
		NendAdInterstitial.Instance.AdClicked -= OnClickInterstitialAd;
	}

	public void ShowNendAdInter ()
	{
		apiKey = ANDROID_API;
		spotID = ANDROID_SPOT;
		// While a child exists, further requests are ignored; it is cleared when the ad is clicked
		// or closed, or fails to load or show.
		if (childObj != null) {
			Debug.Log ("NendAdInterstitial already instatiated");
			return;
		}

		childObj = Instantiate (Resources.Load ("Ads/NendAdInterstitial"))as GameObject;
		childObj.transform.parent = gameObject.transform;

		// The shared instance keeps its handlers, so each is removed before it is added again and
		// is subscribed once; OnDestroy removes them.
		NendAdInterstitial.Instance.Load (apiKey, spotID);
		NendAdInterstitial.Instance.AdLoaded -= OnFinishLoadInterstitialAd;
		NendAdInterstitial.Instance.AdShown -= OnShowInterstitialAd;
		NendAdInterstitial.Instance.AdClicked -= OnClickInterstitialAd;
		NendAdInterstitial.Instance.AdLoaded += OnFinishLoadInterstitialAd;
		NendAdInterstitial.Instance.AdShown += OnShowInterstitialAd;
		NendAdInterstitial.Instance.AdClicked += OnClickInterstitialAd;
	}

	public void Show ()
	{
		if (!isShow) {
			Debug.Log ("NendInter:SpotID=" + spotID + "の広告のロードは完了していません");
			return;
		}
		NendAdInterstitial.Instance.Show (spotID);
	}

	#region 22200000 Inter Close!
	/// <summary>
	/// Uses whatever apiKey and spotID hold; they stay empty until ShowNendAdInter has run.
	/// </summary>
	public void ClickNendAdInter ()
	{
		if (childObj != null) {
			Debug.Log ("NendAdInterstitial already instatiated");
			return;
		}

		childObj = Instantiate (Resources.Load ("Ads/NendAdInterstitial"))as GameObject;

		NendAdInterstitial.Instance.Load (apiKey, spotID);
		NendAdInterstitial.Instance.AdLoaded -= OnFinishLoadInterstitialAd;
		NendAdInterstitial.Instance.AdShown -= OnShowInterstitialAd;
		NendAdInterstitial.Instance.AdClicked -= OnClickInterstitialAd;
		NendAdInterstitial.Instance.AdLoaded += OnFinishLoadInterstitialAd;
		NendAdInterstitial.Instance.AdShown += OnShowInterstitialAd;
		NendAdInterstitial.Instance.AdClicked += OnClickInterstitialAd;

		childObj.transform.parent = gameObject.transform;

	}
	#endregion

	private void OnFinishLoadInterstitialAd (object sender, NendAdInterstitialLoadEventArgs args)
	{
		// Filtering by spotID keeps events for other Nend spots on the same shared instance from
		// changing this state.
		if (args.SpotId == spotID) {
			Debug.Log ("広告のロードイベントを受け取りました。NendInter:SpotID=" + args.SpotId);
			// Only a successful load makes the ad ready to Show; a failed one releases the child so
			// that a later request loads again.
			isShow = (args.StatusCode == NendAdInterstitialStatusCode.SUCCESS);
			if (!isShow) {
				Destroy (childObj);
				childObj = null;
			}
			// The switch only logs, except for SUCCESS, which shows the loaded spot right away.
			switch (args.StatusCode) {
			case NendAdInterstitialStatusCode.FAILED_AD_REQUEST:
				Debug.Log ("NendAdInterstitialStatusCode.FAILED_AD_REQUEST");

				break;
			case NendAdInterstitialStatusCode.FAILED_AD_DOWNLOAD:
				Debug.Log ("NendAdInterstitialStatusCode.FAILED_AD_DOWNLOAD");

				break;
			case NendAdInterstitialStatusCode.INVALID_RESPONSE_TYPE:
				Debug.Log ("NendAdInterstitialStatusCode.INVALID_RESPONSE_TYPE");

				break;
			case NendAdInterstitialStatusCode.SUCCESS:
				Debug.Log ("NendAdInterstitialStatusCode.SUCCESS");

				NendAdInterstitial.Instance.Show (spotID);
				break;
			}
		}
	}

	private void OnShowInterstitialAd (object sender, NendAdInterstitialShowEventArgs args)
	{

		if (args.SpotId == spotID) {
			Debug.Log ("広告の表示イベントを受け取りました。NendInter:SpotID=" + args.SpotId);
			// Success and already-shown leave the child in place. Any other result releases it, so
			// a later request can load again, and notifies subscribers.
			switch (args.ShowResult) {
			case NendAdInterstitialShowResult.AD_SHOW_SUCCESS:
				
				break;
			case NendAdInterstitialShowResult.AD_SHOW_ALREADY:

				break;
			default:
				Destroy (childObj);
				childObj = null;
				EventShowFailed ();
				break;
			}
		}
	}

	private void OnClickInterstitialAd (object sender, NendAdInterstitialClickEventArgs args)
	{
		if (args.SpotId == spotID) {
			Debug.Log ("広告のクリックイベントを受け取りました。NendInter:SpotID=" + args.SpotId);
			// Close and exit only release the child, while download also fires EventClicked; other
			// click types leave it in place.
			switch (args.ClickType) {
			case NendAdInterstitialClickType.CLOSE:
				Destroy (childObj);
				childObj = null;
				break;
			case NendAdInterstitialClickType.EXIT:
				Destroy (childObj);
				childObj = null;
				break;
			case NendAdInterstitialClickType.DOWNLOAD:
				Destroy (childObj);
				childObj = null;
				EventClicked ();
				break;
			}
		}
	}
}
