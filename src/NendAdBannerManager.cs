using UnityEngine;
using System;
using NendUnityPlugin.AD;
using NendUnityPlugin.Common;

/// <summary>
/// Nend banner. The real ad lives on a child object instantiated from a prefab; this object holds
/// only the handlers.
/// </summary>
public class NendAdBannerManager : MonoBehaviour
{
	private string apiKey;
	private string spotID;
	private bool isShow;


	/// <summary>
	/// An empty delegate means the event can be invoked without a null check.
	/// </summary>
	public static Action EventLoaded = delegate {
	};

	GameObject childObj;

	void Awake ()
	{
	}

	void Start ()
	{	
	}

	public void Init ()
	{
	}

	/// <summary>
	/// Does nothing until the first AdReceived callback has set isShow. It acts on the NendAdBanner
	/// of the child.
	/// </summary>
	public bool Show ()
	{
		if (!isShow) {
			return false;
		}
		childObj.GetComponent<NendAdBanner>().Resume ();
		childObj.GetComponent<NendAdBanner>().Show ();
		
		return true;
	}

	public void ShowNendAdBanner ()
	{
		// Only one child banner is created; repeat calls do nothing until Dispose clears childObj.
		if (childObj != null) {
			print ("NendAdInterstitial already instatiated");
			return;
		}

		childObj = Instantiate (Resources.Load ("Ads/NendAdBannerin"))as GameObject;
		childObj.transform.parent = gameObject.transform;

		childObj.GetComponent<NendAdBanner> ().Resume ();
		childObj.GetComponent<NendAdBanner> ().Show ();

		// The handlers are attached after Show, so a load that finishes synchronously would not be
		// seen.
		childObj.GetComponent<NendAdBanner> ().AdReceived += OnFinishedLoadBannerAd;
		childObj.GetComponent<NendAdBanner> ().AdClicked += OnClickBannerAd;
	}

	public void Hide ()
	{
		childObj.GetComponent<NendAdBanner>().Hide ();
		childObj.GetComponent<NendAdBanner>().Pause ();
	}

	/// <summary>
	/// AdsControll sends "Dispose" before it destroys the banner.
	/// </summary>
	public void Dispose ()
	{
		if(childObj==null){
			return;
		}
		childObj.GetComponent<NendAdBanner>().Hide ();
		childObj.GetComponent<NendAdBanner>().Pause ();
		Destroy (childObj);
		childObj = null;
	}

	public void EventClickedNendBanner ()
	{

	}

	public void OnFinishedLoadBannerAd (object sender, System.EventArgs args)
	{
		Debug.Log ("広告のロード完了イベントを受け取りました。NendBanner:SpotID=");
		isShow = true;
		EventLoaded ();
	}

	public void OnFailedBannerAd (object sender, NendAdInterstitialClickEventArgs args)
	{
		Debug.Log ("広告のロードは失敗しました。NendBanner:SpotId=" + args.SpotId);
	}

	public void OnClickBannerAd (object sender, EventArgs args)
	{
		Debug.Log ("広告のクリックイベントを受け取りました。NendBanner:SpotId=");
		EventClickedNendBanner ();
	}
}
