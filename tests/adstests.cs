/*
 * Drives the ad controller through the simulated host and checks what it does. The AdMob banner
 * shows on the title, is gone in the game and comes back on return. A nend manager hides and shows
 * its child banner. i-mobile spots report to observers, and the interstitial shows again only
 * after its own spot closes. The video threshold falls in a fixed set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using GoogleMobileAds.Api;
using NendUnityPlugin.AD;
using UnityEngine;
using Xunit;

public class adstests : gametest
{
	[Fact]
	public void the_banner_shows_outside_the_game_goes_on_entering_it_and_comes_back_on_leaving_it()
	{
		presave(d => {
			d.m_gamesetting.nextlogintime = DateTime.Now.AddHours(1).ToBinary();
			d.m_gamesetting.flag.set(settingflag.flagval.firstplay);
		});
		play("title", sceneid.title);
		Assert.Equal(AdsEvent.showing, AdsControll.instance.BannerEvent);

		scenemanager.changeScene(sceneid.game, 0.5f);
		Assert.True(host.until(() => host.current == sceneid.game && scenemanager.isChangeSceneComplete()));
		Assert.Equal(AdsEvent.none, AdsControll.instance.BannerEvent);
		Assert.Null(GameObject.Find("AdMobBanner"));

		scenemanager.changeScene(sceneid.title, 0.5f);
		Assert.True(host.until(() => host.settled(sceneid.title)));
		Assert.Equal(AdsEvent.showing, AdsControll.instance.BannerEvent);
		// Keeps the banner view from before the call, so the checks below can tell that
		// ShowBanner_Mediation hides it and a new one shows after a frame.
		BannerView shown = bannerview();
		AdsControll.instance.ShowBanner_Mediation();
		host.frames(1);
		Assert.False(shown.m_shown);
		Assert.True(bannerview().m_shown);
	}

	static BannerView bannerview()
	{
		// bannerView is private, so it is read by reflection from the manager found under the ad
		// controller.
		FieldInfo field = typeof(AdMobBannerManager).GetField("bannerView", BindingFlags.Instance | BindingFlags.NonPublic);
		return (BannerView)field.GetValue(AdsControll.instance.GetComponentInChildren<AdMobBannerManager>());
	}

	[Fact]
	public void a_nend_banner_hides_and_shows_the_banner_of_its_child()
	{
		host.open("title");
		host.frames(1);
		// Scripts go on the prefabs before ShowBanner_NendAd, so the manager and banner it brings
		// in carry them.
		host.prefab("Ads/NendAdBanner").AddComponent<NendAdBannerManager>();
		host.prefab("Ads/NendAdBannerin").AddComponent<NendAdBanner>();
		AdsControll.instance.ShowBanner_NendAd();
		NendAdBannerManager manager = AdsControll.instance.GetComponentInChildren<NendAdBannerManager>();
		NendAdBanner banner = manager.GetComponentInChildren<NendAdBanner>();
		// The load callback is raised by hand before Hide and Show are checked.
		manager.OnFinishedLoadBannerAd(banner, EventArgs.Empty);

		manager.Hide();
		Assert.False(banner.m_shown);
		Assert.True(banner.m_paused);
		Assert.True(manager.Show());
		Assert.True(banner.m_shown);
		Assert.False(banner.m_paused);
	}

	/// <summary>
	/// An i-mobile observer of its own that hears which spots are shown.
	/// </summary>
	class spotprobe : MonoBehaviour
	{
		public List<string> m_shown = new List<string>();

		void imobileSdkAdsSpotDidShow(string spot)
		{
			m_shown.Add(spot);
		}
	}

	[Fact]
	public void i_mobile_ads_show_once_asked_and_a_full_screen_ad_heeds_only_its_own_close()
	{
		spotprobe probe = host.make("probe").AddComponent<spotprobe>();
		IMobileSdkAdsUnityPlugin.addObserver("probe");
		host.make("iMobileBanner").AddComponent<iMobileBannerManager>().Show();
		Assert.Single(probe.m_shown);

		GameObject inter = host.make("iMobileInter");
		iMobileInterManager manager = inter.AddComponent<iMobileInterManager>();
		manager.ShowiMobileInter();
		Assert.Equal(2, probe.m_shown.Count);
		// Closing the banner's spot, the first one shown, must not let a click show the
		// interstitial again.
		inter.SendMessage("imobileSdkAdsSpotDidClose", probe.m_shown[0]);
		manager.ClickiMobileInter();
		Assert.Equal(2, probe.m_shown.Count);
		inter.SendMessage("imobileSdkAdsSpotDidClose", probe.m_shown[1]);
		manager.ClickiMobileInter();
		Assert.Equal(3, probe.m_shown.Count);
		Assert.Equal(probe.m_shown[1], probe.m_shown[2]);
	}

	[Fact]
	public void the_video_threshold_is_three_to_seven_or_ten_and_is_armed_again_after_it_is_reached()
	{
		play("title", sceneid.title);
		HashSet<int> thresholds = new HashSet<int>();
		// Each round counts calls from zero until FlagUnityAds gives true, and 200 rounds let
		// every allowed threshold turn up.
		for(int i = 0; i < 200; i++) {
			int count = 0;
			while(!AdsControll.instance.FlagUnityAds(count)) {
				count++;
			}
			thresholds.Add(count);
		}

		Assert.Equal(new HashSet<int> { 3, 4, 5, 6, 7, 10 }, thresholds);
	}
}
