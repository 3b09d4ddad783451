// Stand-in for the nend ad plugin, only what src/NendUnityPlugin lacks. Shows nothing: a banner
// keeps its shown state; an interstitial loads at once and, shown, reports success.
using System;
using UnityEngine;
using NendUnityPlugin.Common;

namespace NendUnityPlugin.Common
{
	public enum NendErrorCode
	{
		FailedAdRequest,
	}

	public enum NendAdInterstitialStatusCode
	{
		SUCCESS,
		INVALID_RESPONSE_TYPE,
		FAILED_AD_REQUEST,
		FAILED_AD_DOWNLOAD,
	}

	public enum NendAdInterstitialShowResult
	{
		AD_SHOW_SUCCESS,
		AD_SHOW_ALREADY,
	}

	public enum NendAdInterstitialClickType
	{
		DOWNLOAD,
		CLOSE,
		EXIT,
	}
}

namespace NendUnityPlugin.AD
{
	public class NendAd : MonoBehaviour
	{
	}

	public class NendAdIcon : NendAd
	{
	}

	public class NendAdBanner : NendAd
	{
		/// <summary>
		/// This stub never raises AdReceived or AdClicked, while the plugin's banner raises them
		/// when an ad arrives or is tapped.
		/// </summary>
		public event EventHandler AdReceived;
		public event EventHandler AdClicked;

		public bool m_shown;
		public bool m_paused;

		public void Show() { m_shown = true; }
		public void Hide() { m_shown = false; }
		public void Resume() { m_paused = false; }
		public void Pause() { m_paused = true; }
	}

	public class NendAdInterstitial
	{
		static NendAdInterstitial _instance;

		public event EventHandler<NendAdInterstitialLoadEventArgs> AdLoaded;
		public event EventHandler<NendAdInterstitialShowEventArgs> AdShown;
		public event EventHandler<NendAdInterstitialClickEventArgs> AdClicked;

		public static NendAdInterstitial Instance
		{
			get {
				if(_instance == null) {
					_instance = new NendAdInterstitial();
				}
				return _instance;
			}
		}

		/// <summary>
		/// The apiKey is ignored, and no failure status is ever reported.
		/// </summary>
		public void Load(string apiKey, string spotId)
		{
			if(AdLoaded != null) {
				AdLoaded(this, new NendAdInterstitialLoadEventArgs { StatusCode = NendAdInterstitialStatusCode.SUCCESS, SpotId = spotId });
			}
		}

		public void Show(string spotId)
		{
			if(AdShown != null) {
				AdShown(this, new NendAdInterstitialShowEventArgs { ShowResult = NendAdInterstitialShowResult.AD_SHOW_SUCCESS, SpotId = spotId });
			}
		}
	}
}
