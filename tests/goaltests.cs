/*
 * Opens the goal scene on a seeded save and checks what it writes to the record and where a tap
 * leads: the title after a first clear, taro after an earlier clear with 100 mana, and at
 * MAXGROWTH an all-clear that starts the tree over. goal seeds growth 3000, level 3 and exp 6000
 * and lets the caller add changes. It sets gamemanager.m_pastDist, opens the scene and waits for
 * it to settle plus one frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class goaltests : gametest
{
	static savedata save { get { return scenemanager.readrecord(); } }

	static void goal(double pastdist, Action<savedata> change = null)
	{
		presave(d => {
			d.m_bookkeeping.setValue((int)bookkeepingid.growth, 3000);
			d.m_gamesetting.level = 3;
			d.m_gamesetting.exp = 6000;
			if(change != null) {
				change(d);
			}
		});
		// Set before host.open, so the distance is already in place when the scene starts.
		gamemanager.m_pastDist = pastdist;
		host.open("goal");
		Assert.True(host.until(() => host.settled(sceneid.goal)));
		host.frames(1);
	}

	static string said(string path)
	{
		return GameObject.Find(path).GetComponent<Text>().text;
	}

	[Fact]
	public void a_first_clear_sets_stageclear_shows_the_welcome_and_a_tap_goes_to_the_title()
	{
		goal(3000);

		Assert.True(save.m_gamesetting.flag.check(settingflag.flagval.stageclear));
		Assert.StartsWith("よく来たのう", said("bigkawazu/message/talktext"));
		tap();
		Assert.True(host.until(() => host.settled(sceneid.title)));
	}

	[Fact]
	public void after_an_earlier_clear_a_tap_with_100_mana_goes_to_taro()
	{
		goal(3000, d => {
			d.m_gamesetting.flag.set(settingflag.flagval.stageclear);
			d.m_gamesetting.flag.set(settingflag.flagval.firsttaro);
			d.m_stockitem.setValue(stockitemid.mana, 100);
		});

		// One of three pat prefabs is shown, and the test accepts any of them.
		Assert.NotNull(GameObject.Find("pat_1(Clone)") ?? GameObject.Find("pat_2(Clone)") ?? GameObject.Find("pat_3(Clone)"));
		tap();
		Assert.True(host.until(() => host.settled(sceneid.taro)));
	}

	[Fact]
	public void the_top_of_the_tree_sets_allclear_once_and_starts_the_tree_over()
	{
		goal(gamemanager.MAXGROWTH, d => d.m_stockitem.setValue(stockitemid.mana, 100));

		// Reaching MAXGROWTH sets allclear, sets growth back to cleardistance_initialize and
		// zeroes maxfloor, level and exp.
		Assert.True(save.m_gamesetting.flag.check(settingflag.flagval.allclear));
		Assert.Equal((long)gamemanager.cleardistance_initialize, save.m_bookkeeping.getValue((int)bookkeepingid.growth));
		Assert.Equal(0, save.m_bookkeeping.getValue((int)bookkeepingid.maxfloor));
		Assert.Equal(0, save.m_gamesetting.level);
		Assert.Equal(0, save.m_gamesetting.exp);
		Assert.StartsWith("こんなところまで", GameObject.Find("taro/message").transform.GetChild(1).GetComponent<Text>().text);
		tap();
		Assert.True(host.until(() => host.settled(sceneid.title)));

		// On a second visit to the top after restart, taro shows a different message than on the
		// first.
		restart();
		goal(gamemanager.MAXGROWTH);
		Assert.StartsWith("え？ここまで", GameObject.Find("taro/message").transform.GetChild(1).GetComponent<Text>().text);
	}
}
