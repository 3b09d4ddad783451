namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;

	// Defines the GoogleMobileAdsInterstitialClient interface. All interstitial ad network
	// adapters must implement this.
	internal interface IGoogleMobileAdsInterstitialClient
	{
		// CreateInterstitialAd creates an empty native interstitial ad.
		// CreateInterstitialAd は空ネイティブなインタースティシャル ad を作成します。
		void CreateInterstitialAd(string adUnitId);

		// LoadAd loads a new ad.
		void LoadAd(AdRequest request);

		// IsLoaded returns whether or not the interstitial has been loaded.
		bool IsLoaded();

		// ShowInterstitial shows the ad as an interstitial on the screen.
		// ShowInterstitial は、インタースティシャル ad を画面に表示します。
		void ShowInterstitial();

		// DestroyInterstitial destroys the interstitial.
		// DestroyInterstitial はインタースティシャルを破棄します。
		void DestroyInterstitial();
	}
}
