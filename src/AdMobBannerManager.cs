/*
 * Creates and loads a standard banner anchored to the bottom of the screen through the Google
 * Mobile Ads SDK, and mirrors its state into AdsControll.instance.BannerEvent. Nothing happens at
 * start-up: Show runs init, which builds a new BannerView and AdRequest, subscribes the six event
 * handlers and starts the load. The SDK then calls back into the handlers. Loaded and opened
 * events mark the banner as showing, a close resets showing to none, and Dispose destroys the view
 * and sets none.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using GoogleMobileAds.Api;

 public class AdMobBannerManager : MonoBehaviour {

    //	详细参数参考 https://developers.google.com/admob/unity/start?hl=zh-cn#create_an_adview
    BannerView bannerView;
    AdRequest request; 
	// Use this for initialization
	void Start () {
       
    }

     /// <summary>
     /// Each call builds a new BannerView and stores it in bannerView, so Dispose destroys only the
     /// view held at that moment.
     /// </summary>
     void init() { 
        string adUnitId = "ca-app-pub-0000000000000000/BANNER_AD_UNIT_ID";
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        request = new AdRequest.Builder()
                .Build();

       // 手机显示回调
        bannerView.AdLoaded += HandleAdLoaded;
        // 无法显示回调. 一般是当前没有的内容.
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        // 点击广告回调
        bannerView.AdOpened += HandleAdOpened;
        // 关闭时候回调
        bannerView.AdClosing += HandleAdClosing;
        // 手机关闭回调
        bannerView.AdClosed += HandleAdClosed;
        // 离开游戏进入其他app
        bannerView.AdLeftApplication += HandleAdLeftApplication;

        // Load
        bannerView.LoadAd(request);
    }

    private void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs e) {
        Debug.Log("Banner:HandleAdFailedToLoad event received. " + "message = "  + e);
    }
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("Banner:HandleAdLoaded event received.");
        // The controller may not exist yet, so the state is only written when an instance is
        // present.
        if (AdsControll.instance != null)
        {
            AdsControll.instance.BannerEvent = AdsEvent.showing;
        }
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        Debug.Log("Banner:HandleAdOpened event received.");
        
        if (AdsControll.instance != null)
        {
           AdsControll.instance.BannerEvent = AdsEvent.showing;
        }
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        Debug.Log("Banner:HandleAdClosed event received.");
        // Only a showing state is reset to none; any other value stays as it is.
        if (AdsControll.instance.BannerEvent == AdsEvent.showing)
        {
            AdsControll.instance.BannerEvent = AdsEvent.none;
        }
    }

    public void HandleAdClosing(object sender, EventArgs args)
    {
        Debug.Log("Banner:HandleAdClosing event received.");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("Banner:HandleAdLeftApplication event received.");
    }

    public void Show() {
        init();
    }

    public void Dispose() {
        bannerView.Destroy();
        // The state is cleared whatever it was before, so it does not depend on a close event
        // having arrived.
        AdsControll.instance.BannerEvent = AdsEvent.none;
    }
}
