/*
 * Wraps one AMoAd interstitial unit keyed by the Android site id. Whichever of Show,
 * ShowAMoAdInter or ClickAMoAdInter is called first registers the unit and sets its panel image,
 * and every call then shows it. The three entry points share the isInit flag, so registration
 * happens once per instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class AMoAdInterManager : MonoBehaviour
{

	#region Private Field for AdUnit

	static string m_interstitial_iOS_Sid = "YOUR_AMOAD_INTERSTITIAL_IOS_SID";
	static string m_interstitial_Android_Sid = "YOUR_AMOAD_INTERSTITIAL_ANDROID_SID";

	static string PANEL_IMAGE_NAME = "amoad_panel.png";

	#endregion

	bool isInit;

	void Start ()
	{
	}

	public void Show ()
	{
		if (!isInit) {
			isInit = true;
			InitInterstitial ();
		}
		ShowInterstitial ();
	}


	public void ShowAMoAdInter ()
	{
		if (!isInit) {
			isInit = true;
			InitInterstitial ();
		}
		ShowInterstitial ();
	}

	public void ClickAMoAdInter ()
	{
		if (!isInit) {
			isInit = true;
			InitInterstitial ();
		}

		ShowInterstitial ();
	}

	private void InitInterstitial ()
	{

		AMoAdUnityPlugin.RegisterInterstitialAd (m_interstitial_Android_Sid);
		// The panel image is set only after the unit has been registered under the same id.
		AMoAdUnityPlugin.SetInterstitialPanel (m_interstitial_Android_Sid, PANEL_IMAGE_NAME);
		Debug.Log ("Init Interstitial Android");
	}

	public void ShowInterstitial ()
	{
		AMoAdUnityPlugin.ShowInterstitialAd (m_interstitial_Android_Sid);
		Debug.Log ("Show Interstitial Android");
	}

	public void HideInterstitial ()
	{
		AMoAdUnityPlugin.CloseInterstitialAd (m_interstitial_Android_Sid);
		Debug.Log ("Hide Interstitial Android");
	}

	private void DisposeInterstitial ()
	{
		AMoAdUnityPlugin.Dispose (m_interstitial_Android_Sid);
		Debug.Log ("Dispose m_interstitial_iOS_Sid");
	}
}
