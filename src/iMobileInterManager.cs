/*
 * Loads one i-mobile full-screen ad and shows it as soon as the SDK reports the spot ready.
 * ShowiMobileInter registers the Android keys, adds this object's name as an observer and starts
 * the spot. The callbacks filter by spotID and raise EventClicked on a click; on close they remove
 * the observer and stop the spot. isShowing keeps ClickiMobileInter from registering twice while a
 * request is live, and a failure or close clears it.
 */
using UnityEngine;

public class iMobileInterManager : MonoBehaviour
{
	private const string ANDROID_MEDIA = "YOUR_IMOBILE_ANDROID_MEDIA_ID";
	private const string ANDROID_SPOT = "YOUR_IMOBILE_ANDROID_INTER_SPOT_ID";

	private const string IOS_MEDIA = "YOUR_IMOBILE_IOS_MEDIA_ID";
	private const string IOS_SPOT = "YOUR_IMOBILE_IOS_INTER_SPOT_ID";

	private bool isShow;

	private string mediaKey = string.Empty;
	private string spotID = string.Empty;

	bool isShowing;

	public static System.Action EventClicked = delegate {
	};

	/// <summary>
	/// Unlike ClickiMobileInter, this path does not check isShowing and registers on every call.
	/// </summary>
	public void ShowiMobileInter ()
	{
		IMobileSdkAdsUnityPlugin.addObserver (gameObject.name);
		mediaKey = ANDROID_MEDIA;
		spotID = ANDROID_SPOT;
		isShowing = true;
		IMobileSdkAdsUnityPlugin.registerFullScreen ("YOUR_IMOBILE_PUBLISHER_ID", mediaKey, spotID);
		IMobileSdkAdsUnityPlugin.start (spotID);
	}


	public void Show ()
	{
	}


	#region 22200000 Inter CLick
	/// <summary>
	/// Depends on mediaKey and spotID having been set by an earlier ShowiMobileInter; the observer
	/// that a close removed is added again.
	/// </summary>
	public void ClickiMobileInter ()
	{
		if (!isShowing) {
			isShowing = true;
			IMobileSdkAdsUnityPlugin.addObserver (gameObject.name);
			IMobileSdkAdsUnityPlugin.registerFullScreen ("YOUR_IMOBILE_PUBLISHER_ID", mediaKey, spotID);
			IMobileSdkAdsUnityPlugin.start (spotID);
		}
	}
	#endregion

	private void imobileSdkAdsSpotDidReady (string value)
	{
		if (value == spotID) {
			Debug.Log ("広告のロード完了イベントを受け取りました。iMobileInter:SpotID=" + value);

			// Showing from the ready callback makes the ad appear as soon as it has loaded.
			IMobileSdkAdsUnityPlugin.show (spotID);
		}
	}

	/// <summary>
	/// A failure clears isShowing but leaves the observer attached.
	/// </summary>
	private void imobileSdkAdsSpotDidFail (string value)
	{
		if (value == spotID) {
			Debug.Log ("広告のロードに失敗しました。iMobileInter:SpotID=" + value);
			isShowing = false;
		}
	}

	private void imobileSdkAdsSpotDidShow (string value)
	{
		if (value == spotID) {
			Debug.Log ("広告の表示イベントを受け取りました。iMobileInter:SpotID=" + value);
		}
	}

	private void imobileSdkAdsSpotDidClick (string value)
	{
		if (value == spotID) {
			Debug.Log ("広告のクリックイベントを受け取りました。iMobileInter:SpotID=" + value);
			EventClicked ();
		}

	}

	private void imobileSdkAdsSpotDidClose (string value)
	{
		if (value == spotID) {
			Debug.Log ("広告を閉じました。iMobileInter:SpotID=" + value);
			// Cleanup runs only for this spot's close, not for another spot's.
			IMobileSdkAdsUnityPlugin.removeObserver (gameObject.name);
			IMobileSdkAdsUnityPlugin.stop (spotID);
			isShowing = false;
		}
	}
}
