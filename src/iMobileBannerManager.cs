/*
 * Shows one i-mobile inline banner at the bottom centre through the static plugin, with this
 * GameObject's name registered as the observer for SDK callbacks. The first show registers the
 * Android media and spot keys and starts the spot. After that, isShowing prevents repeat
 * registration until Dispose, a load failure or a close clears it. The handle returned by show is
 * kept for hiding.
 */
using UnityEngine;

public class iMobileBannerManager : MonoBehaviour
{
	private const string ANDROID_MEDIA = "YOUR_IMOBILE_ANDROID_MEDIA_ID";
	private const string ANDROID_SPOT = "YOUR_IMOBILE_ANDROID_BANNER_SPOT_ID";

	private const string IOS_MEDIA = "YOUR_IMOBILE_IOS_MEDIA_ID";
	private const string IOS_SPOT = "YOUR_IMOBILE_IOS_BANNER_SPOT_ID";

	private int handleForHideAd;
	private bool isShow;

	private string mediaKey = string.Empty;
	private string spotKey = string.Empty;

	bool isShowing;

	#region 22222000@
	public static System.Action EventLoaded = delegate {
	};
	#endregion


	/// <summary>
	/// Registers and shows the banner through ShowiMobileBanner unless one is already showing.
	/// </summary>
	public bool Show ()
	{
		if (!isShowing) {
			ShowiMobileBanner ();
		}
		return true;
	}


	public void ShowiMobileBanner ()
	{
		if (!isShowing) {
			isShowing = true;
			mediaKey = ANDROID_MEDIA;
			spotKey = ANDROID_SPOT;
			IMobileSdkAdsUnityPlugin.addObserver (gameObject.name);
			IMobileSdkAdsUnityPlugin.registerInline ("YOUR_IMOBILE_PUBLISHER_ID", mediaKey, spotKey);
			IMobileSdkAdsUnityPlugin.start (spotKey);
		}

		// This show runs on every call, even when registration is skipped; the latest handle
		// replaces the earlier one.
		handleForHideAd = IMobileSdkAdsUnityPlugin.show (spotKey, IMobileSdkAdsUnityPlugin.AdType.BANNER,
			IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER, 
			IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM, true);

	}

	public void Hide ()
	{

		IMobileSdkAdsUnityPlugin.setVisibility (handleForHideAd, false);
	}

	/// <summary>
	/// Hides by the last stored handle, detaches the observer and stops the spot; clearing
	/// isShowing lets the next show register again.
	/// </summary>
	public void Dispose ()
	{
		IMobileSdkAdsUnityPlugin.setVisibility (handleForHideAd, false);
		IMobileSdkAdsUnityPlugin.removeObserver (gameObject.name);
		IMobileSdkAdsUnityPlugin.stop (spotKey);
		isShowing = false;
	}

	public void EventClickediMobileBanner ()
	{
		
	}

	private void imobileSdkAdsSpotDidReady (string value)
	{
		if (value == spotKey) {
			Debug.Log ("広告のロード完了イベントを受け取りました。iMobileBanner:SpotID=" + value);
		}

	}

	/// <summary>
	/// Clearing isShowing lets the next show register and start the spot again.
	/// </summary>
	private void imobileSdkAdsSpotDidFail (string value)
	{
		if (value == spotKey) {
			Debug.Log ("広告のロードに失敗しました。iMobileBanner:SpotID=" + value);
			isShowing = false;
		}
	}

	private void imobileSdkAdsSpotDidShow (string value)
	{
		if (value == spotKey) {
			Debug.Log ("広告の表示イベントを受け取りました。iMobileBanner:SpotID=" + value);
		}
	}

	private void imobileSdkAdsSpotDidClick (string value)
	{
		if (value == spotKey) {
			Debug.Log ("広告のクリックイベントを受け取りました。iMobileBanner:SpotID=" + value);

		}
	}

	private void imobileSdkAdsSpotDidClose (string value)
	{
		if (value == spotKey) {
			Debug.Log ("広告を閉じました。iMobileBanner:SpotID=" + value);
			isShowing = false;
		}
	}

}
