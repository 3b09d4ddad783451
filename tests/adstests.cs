using System;
using System.Collections.Generic;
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
	}

	[Fact]
	public void the_video_threshold_is_three_to_seven_or_ten_and_is_armed_again_after_it_is_reached()
	{
		play("title", sceneid.title);
		HashSet<int> thresholds = new HashSet<int>();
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
