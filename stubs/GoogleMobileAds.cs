// Stand-in for the AdMob plugin (GoogleMobileAds.Api), only what src/GoogleMobileAds lacks. Shows
// nothing: a banner loads at once and reports loaded; an interstitial loads at once and, shown,
// reports opened and then closed, as a viewer closing it.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public int Width;
		public int Height;

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public static AdSize Banner { get { return new AdSize(320, 50); } }
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> AdLoaded;
		/// <summary>
		/// This stub never raises AdFailedToLoad or AdLeftApplication, while the plugin raises them
		/// when a request fails or a click leaves the app.
		/// </summary>
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public bool m_shown;

		/// <summary>
		/// The ad unit id, size and position are all ignored.
		/// </summary>
		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			m_shown = true;
			if(AdLoaded != null) {
				AdLoaded(this, EventArgs.Empty);
			}
		}

		public void Destroy()
		{
			m_shown = false;
		}
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			if(AdLoaded != null) {
				AdLoaded(this, EventArgs.Empty);
			}
		}

		public void Show()
		{
			if(AdOpened != null) {
				AdOpened(this, EventArgs.Empty);
			}
			if(AdClosed != null) {
				AdClosed(this, EventArgs.Empty);
			}
		}

		public void Destroy()
		{
		}
	}
}
