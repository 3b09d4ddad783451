namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

	// Defines the GoogleMobileAdsBannerClient interface. All Banner ad network adapters must
    // implement this.
    // IGoogleMobileAdsBannerClient ad バナー adapters のインターフェース を定義します
    internal interface IGoogleMobileAdsBannerClient
    {
        // CreateBannerView creates a banner view.
        // ビューとして banner を作成します
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // LoadAd loads a new ad.
        void LoadAd(AdRequest request);

        // ShowBannerView shows the banner view on the screen.
        // 画面に banner ビューを 表示します
        void ShowBannerView();

        // HideBannerView hides the banner view from the screen.
        // 画面からバナー ビューを非表示にします
        void HideBannerView();

        // DestroyBannerView destroys the banner view.
        // バナー ビューを破棄します
        void DestroyBannerView();
	}
}
