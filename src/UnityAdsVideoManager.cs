/*
 * Initializes Unity Ads on Awake and shows a video, reporting progress through
 * AdsControll.instance.VidEvent. It reports showing when a video starts, alldone when it finishes,
 * and skip when it is skipped or fails. Show gives up at once if no ad is ready, whereas
 * ShowUnityAdsVid keeps polling.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Video;
using UnityEngine.Advertisements;

public class UnityAdsVideoManager : MonoBehaviour
{
	private System.Action<ShowResult> callBack = (ShowResult result) => {
		if (result == ShowResult.Finished) {
			Debug.Log ("UnityAds:ShowResult.Finished");
			AdsControll.instance.VidEvent = AdsEvent.alldone;
		} else if (result == ShowResult.Failed) {
			Debug.Log ("UnityAds:ShowResult.Failed");
			AdsControll.instance.VidEvent = AdsEvent.skip;
		} else if (result == ShowResult.Skipped) {
			Debug.Log ("UnityAds:ShowResult.Skipped");
			AdsControll.instance.VidEvent = AdsEvent.skip;
		}
	};

	void Awake ()
	{
		Init ();
	}

	void Init ()
	{
		if (Advertisement.isSupported) {
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		} else {
			Debug.Log ("Platform not supported");
		}
	}

	public bool IsReady ()
	{
		return Advertisement.isReady ();
	}

	public void Show ()
	{
		if (!IsReady ()) {
			return;
		}

		AdsControll.instance.VidEvent = AdsEvent.showing;
		var options = new ShowOptions ();
		options.pause = true;
		options.resultCallback = callBack;
		Advertisement.Show (null, options);
	}

	public void ShowUnityAdsVid ()
	{
		StartCoroutine (ShowInner ()); 
	}

	private IEnumerator ShowInner ()
	{
		// Polls up to 100 times at 0.1 s intervals, about 10 seconds, and then ends silently if no
		// ad became ready.
		for (int i = 0; i < 100; i ++) {
			if (!IsReady ()) {
				yield return new WaitForSeconds (0.1f);
				continue;
			} else {
				AdsControll.instance.VidEvent = AdsEvent.showing;
				var options = new ShowOptions ();
				options.pause = true;
				options.resultCallback = callBack;
				Advertisement.Show (null, options);



				break;
			}
		}
		yield break;
	}
}
