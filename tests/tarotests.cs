/*
 * Drives the taro scene, where mana is spent to grow the tree. taro() writes the mana and the
 * flags that lead straight to the grow buttons, applies an optional change, then waits for the
 * buttons to appear. press() invokes a button and runs one frame for its effects. Growth and mana
 * are read back from the live record after each press.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class tarotests : gametest
{
	static savedata save { get { return scenemanager.readrecord(); } }
	static long growth { get { return save.m_bookkeeping.getValue((int)bookkeepingid.growth); } }

	/// <summary>
	/// Opens taro with this much mana and waits for the grow buttons.
	/// </summary>
	static void taro(int mana, Action<savedata> change = null)
	{
		presave(d => {
			d.m_stockitem.setValue(stockitemid.mana, mana);
			d.m_gamesetting.flag.set(settingflag.flagval.firstplay);
			d.m_gamesetting.flag.set(settingflag.flagval.stageclear);
			d.m_gamesetting.flag.set(settingflag.flagval.firsttaro);
			if(change != null) {
				change(d);
			}
		});
		host.open("taro");
		// One frame runs first so the scene's start happens before the wait.
		host.frames(1);
		Assert.True(host.until(() => GameObject.Find("growbutton") != null, 600));
	}

	static void press(string button)
	{
		GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
		host.frames(1);
	}

	[Fact]
	public void a_hundred_mana_grows_the_tree_by_the_levels_adddist_and_the_gauge_follows_the_tree()
	{
		taro(350, d => d.m_bookkeeping.setValue((int)bookkeepingid.growth, 1000));
		press("growbutton/100mana");

		Assert.Equal(250, save.m_stockitem.getValue(stockitemid.mana));
		// 350 minus 100 leaves 250, and growth rises by 100 times the adddist of level entry 0.
		Assert.Equal(1000 + 100 * scenemanager.m_gametable.m_level.data[0].adddist, growth);
		Assert.Equal("×250", GameObject.Find("manatext").GetComponent<Text>().text);
		Assert.True(host.until(distgauge.isAnimEnd, 600));
		// The gauge animation must end with the treetop at y 20, and growing is no longer allowed
		// after that.
		Assert.Equal(20, GameObject.Find("treetop").transform.localPosition.y);
		Assert.False(scene_taro.isEnableGrowth());
	}

	[Fact]
	public void the_gauge_animation_ends_where_its_effect_object_is_missing()
	{
		// The gauge effect is renamed on each scene load, so the animation has no effect object to
		// follow and must still end.
		SceneManager.sceneLoaded += (scene, mode) => GameObject.Find("Kaw_ef_Gau").name = "none";
		taro(350);
		press("growbutton/100mana");

		Assert.True(host.until(distgauge.isAnimEnd, 600));
	}

	[Fact]
	public void a_created_talk_window_is_laid_out_once_when_it_starts()
	{
		host.talkwindow(host.prefab("Prefabs/game/ui/talkwindow"), characterid.taro);
		// A fresh root makes the created window its child 0.
		gamemanager.m_uiroot = host.make("ui").transform;
		messagewindow.create(characterid.taro, messagewindow.windowside.right, "hello");
		host.frames(1);

		Transform window = gamemanager.m_uiroot.GetChild(0);
		// For a window on the right side, the face sits at x 200 and the nameplate at x -120.
		Assert.Equal(200, window.Find("face").localPosition.x);
		Assert.Equal(-120, window.Find("nameplate").localPosition.x);
	}

	[Fact]
	public void before_the_first_visit_is_recorded_only_all_is_offered()
	{
		taro(350, d => d.m_gamesetting.flag.unset(settingflag.flagval.firsttaro));

		Assert.Null(GameObject.Find("growbutton/100mana"));
		// Without firsttaro the 100mana button is absent and the all button moves to the centre.
		Assert.Equal(0, GameObject.Find("growbutton/all").GetComponent<RectTransform>().anchoredPosition.x);
	}

	[Fact]
	public void all_spends_every_mana_and_the_all_clear_bonus_adds_half_again()
	{
		taro(1001, d => {
			d.m_bookkeeping.setValue((int)bookkeepingid.growth, 1000);
			d.m_gamesetting.level = 2;
			d.m_gamesetting.flag.set(settingflag.flagval.allclear);
		});
		press("growbutton/all");

		Assert.Equal(0, save.m_stockitem.getValue(stockitemid.mana));
		// 1001 × 3 × 1.5 = 4504.5, which is cut to 4504, so growth ends at 5504.
		Assert.Equal(1000 + (long)(1001 * 3 * 1.5), growth);
	}

	[Fact]
	public void growth_stops_at_the_top_of_the_tree()
	{
		taro(350, d => d.m_bookkeeping.setValue((int)bookkeepingid.growth, 9874403800));
		press("growbutton/100mana");

		// The expected growth is clamped to MAXGROWTH.
		Assert.Equal(gamemanager.MAXGROWTH, growth);
	}

	[Fact]
	public void cancel_spends_nothing_and_gives_the_menu_back()
	{
		taro(350);
		// Child 6 of the scene menu is active while the grow buttons are open, and cancel must
		// turn it off.
		Transform blocker = GameObject.Find("scenebutton(Clone)").transform.GetChild(6);
		Assert.True(blocker.gameObject.activeSelf);
		press("growbutton/cancel");

		Assert.Equal(350, save.m_stockitem.getValue(stockitemid.mana));
		Assert.Equal(0, growth);
		Assert.False(blocker.gameObject.activeSelf);
		Assert.Null(GameObject.Find("growbutton"));
	}

	[Fact]
	public void entered_mid_run_yes_goes_back_to_the_game_and_no_to_the_title()
	{
		foreach(bool yes in new[] { true, false }) {
			// Each pass starts a clean engine on the same save folder, so both answers begin from
			// the same state.
			host.begin(m_dir);
			// A past distance set before opening makes the scene act as if entered mid-run, and
			// child 2 of the grow buttons is then hidden.
			gamemanager.m_pastDist = 3000;
			taro(350, d => d.m_bookkeeping.setValue((int)bookkeepingid.growth, 3000));
			Assert.False(GameObject.Find("growbutton").transform.GetChild(2).gameObject.activeSelf);
			press("growbutton/100mana");
			Assert.True(host.until(() => GameObject.Find("continuebutton") != null, 600));
			press(yes ? "continuebutton/yes" : "continuebutton/no");
			Assert.True(host.until(() => host.current == (yes ? sceneid.game : sceneid.title), 300));
		}
	}
}
