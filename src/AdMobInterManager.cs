/*
 * Loads a Google Mobile Ads interstitial at start-up and shows it on request, reporting progress
 * through AdsControll.instance.InterEvent. Init builds a new InterstitialAd, hooks its events and
 * loads it. HandleAdLoaded sets isLoaded, which Show and ShowInner read to decide when the ad can
 * be displayed. If the ad is not ready, ShowInner polls for about four seconds and sets error on
 * timeout, and the next Show then destroys and reloads the ad before trying again. After a close
 * the ad is destroyed and Init requests the next one, so a new interstitial is loading between
 * showings.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using GoogleMobileAds.Api;
/**
 * 在Unity中广告要使用命名空间GoogleMobileAds.Api。
这个有Google提供。
 */

public class AdMobInterManager : MonoBehaviour
{
    private InterstitialAd interstitial; //全频广告变量。整个程序范围内都要使用它
    private AdRequest adRequest;
    /// <summary>
    /// Set by HandleAdLoaded and cleared when the ad closes or is rebuilt; Show and ShowInner read
    /// it to know whether the ad can be shown now.
    /// </summary>
    private bool isLoaded;
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    private void Init()
    {
        string adUnitId = "ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_ID";

        interstitial = new InterstitialAd(adUnitId);
        // Called when an ad request has successfully loaded.
        //就是说手机上显示广告时候的回调
        interstitial.AdLoaded += HandleAdLoaded;
        // 请求无法提供内容的时候回调。比如没有内容
        interstitial.AdFailedToLoad += HandleAdFailedToLoad;
        // 点击广告回调
        interstitial.AdOpened += HandleAdOpened;
        //关闭广告的回调
        interstitial.AdClosing += HandleAdClosing;
        //手机关闭广告的回调
        interstitial.AdClosed += HandleAdClosed; //广告关闭时候的回调
        //离开app的回调
        interstitial.AdLeftApplication += HandleAdLeftApplication;

            // Gender and birthday targeting go into a local request built here.
            AdRequest request = new AdRequest.Builder()
           .SetGender(Gender.Male)
           .SetBirthday(new System.DateTime(1995, 1, 1))
           .Build();
        
        
        // Load the InterstitialAd with the request.
        interstitial.LoadAd(request);          //请求加载广告
    }

   

    private void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)   //请求失败
    {
        Debug.Log("HandleAdFailedToLoad event received. " + "message = " + e);

    }
    public void HandleAdLoaded(object sender, EventArgs args)   //加载成功
    {
        Debug.Log("HandleAdLoaded event received.");
        isLoaded = true;
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleAdOpened event received.");
        if (AdsControll.instance != null)
        {
            AdsControll.instance.InterEvent = AdsEvent.showing;
        }
    }

    public void HandleAdClosed(object sender, EventArgs args)      //关闭广告时触发
    {
        Debug.Log("HandleAdClosed event received.");
        isLoaded = false;
        interstitial.Destroy();
        // A close counts as cancel only while the state is still showing; if
        // HandleAdLeftApplication already recorded click, the state stays click.
        if (AdsControll.instance.InterEvent == AdsEvent.showing)
        {
           AdsControll.instance.InterEvent = AdsEvent.cancel;
        }
        // Requests the next ad right away, so isLoaded can become true again before the next Show.
        Init();
    }

    public void HandleAdClosing(object sender, EventArgs args)
    {
        Debug.Log("HandleAdClosing event received.");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLeftApplication event received.");
        // Click is recorded only after HandleAdOpened has set showing.
        if (AdsControll.instance.InterEvent == AdsEvent.showing)
        {
            AdsControll.instance.InterEvent = AdsEvent.click;
        }
    }

    public void Show()   //加载广告，如果没加载完成就开始计时
    {
        // After a timeout, release the old ad and request a new one before trying again.
        if (AdsControll.instance.InterEvent == AdsEvent.error) {
            interstitial.Destroy();
            isLoaded = false;
            Init();
        }
        // Start marks the request; HandleAdOpened later moves it to showing, or ShowInner moves it
        // to error on timeout.
        AdsControll.instance.InterEvent = AdsEvent.start;
        if(isLoaded){
            //在手机上显示广告
            interstitial.Show();
        }else{
            StartCoroutine(ShowInner());
        }
    }

    IEnumerator ShowInner()   //4s没加载完成就请求失败
    {
        int count = 0;
        // 40 checks at 0.1 s each give a wait of about 4 s; for example, a load that finishes at
        // 1.25 s is shown at the 13th check, about 1.3 s in.
        while (count < 40)
        {
            count++;
            yield return new WaitForSeconds(0.1f);
            if(isLoaded){
                interstitial.Show();
                yield break;
            }
        }
        Debug.Log("AdMobInter is TimeOut");
        // The next Show sees error and rebuilds the ad before it waits again.
        AdsControll.instance.InterEvent = AdsEvent.error;
    }



    public void Dispose() {
        interstitial.Destroy();
    }

}
