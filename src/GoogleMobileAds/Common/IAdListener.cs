namespace GoogleMobileAds.Common
{
    // Defines the IAdListener interface. Interstitial and Banner ad networks must implement
    // to wire callback methods from the native objects back to the
    // mediator script.
    // ad 用リスナー。インターステーシャル、バナー用 ad ネットワークが実装 する必要があり ます
    internal interface IAdListener
    {
        void FireAdLoaded();

		/// <summary>
		/// Only the failure callback carries data, a message.
		/// </summary>
		void FireAdFailedToLoad(string message);

		void FireAdOpened();

		void FireAdClosing();

		void FireAdClosed();

		void FireAdLeftApplication();
	}
}
