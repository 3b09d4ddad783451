/*
 * Drives one AMoAd footer banner unit by its Android site id. The unit is registered once with
 * fixed size and placement, then shown, hidden or disposed by that id. AdsControll builds it from
 * a prefab, calls ShowAMoAdBanner, and sends Dispose before destroying it. The isInit flag is the
 * only state, so registration happens once per component instance.
 */
using UnityEngine;


using UnityEngine.UI;

public class AMoAdBannerManager : MonoBehaviour
{
	#region Private Field for AdUnit

	static string m_header_iOS_Sid = "YOUR_AMOAD_HEADER_IOS_SID";
	static string m_header_Android_Sid = "YOUR_AMOAD_HEADER_ANDROID_SID";

	static string m_footer_iOS_Sid = "YOUR_AMOAD_FOOTER_IOS_SID";
	static string m_footer_Android_Sid = "YOUR_AMOAD_FOOTER_ANDROID_SID";

	static string m_middle_iOS_Sid = "YOUR_AMOAD_MIDDLE_IOS_SID";
	static string m_middle_Android_Sid = "YOUR_AMOAD_MIDDLE_ANDROID_SID";

	static string PANEL_IMAGE_NAME = "amoad_panel.png";

	#endregion

	bool isInit;

	void Start ()
	{
	}

	/// <summary>
	/// Unlike ShowAMoAdBanner, this calls the plugin's Show without registering the unit first.
	/// </summary>
	public bool Show ()
	{

		ShowFooterAd ();
		return true;
	}

	public void ShowAMoAdBanner ()
	{
		// Registration comes before the first Show; later calls skip it and only show again.
		if (!isInit) {
			isInit = true;
			InitFooter ();
		}
		ShowFooterAd ();
	}

	public void Dispose ()
	{
		DisposeFooterAd ();
	}


	private void InitFooter ()
	{

		AMoAdUnityPlugin.Register (m_footer_Android_Sid,
			AMoAdUnityPlugin.BannerSize.B320x50, 
			AMoAdUnityPlugin.HorizontalAlign.Center, 
			AMoAdUnityPlugin.VerticalAlign.Bottom, 
			AMoAdUnityPlugin.AdjustMode.Responsive, 
			AMoAdUnityPlugin.RotateTransition.None, 
			AMoAdUnityPlugin.ClickTransition.None,
			"initialImage.png", 0, 0, 
			AMoAdUnityPlugin.AndroidRotateTransition.None, 
			AMoAdUnityPlugin.AndroidClickTransition.None);
		Debug.Log ("InitFooter Android");
	}

	private void ShowFooterAd ()
	{
		AMoAdUnityPlugin.Show (m_footer_Android_Sid);
		Debug.Log ("Show Footer Android");
	}

	private void HideFooterAd ()
	{
		AMoAdUnityPlugin.Hide (m_footer_Android_Sid);
		Debug.Log ("Hide Footer Android");
	}

	private void DisposeFooterAd ()
	{
		AMoAdUnityPlugin.Dispose (m_footer_Android_Sid);
		Debug.Log ("Dispose Footer Android");
	}
}
