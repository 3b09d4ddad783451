/*
 * Kills the player in a run and follows each way out of the continue window: spending a magic
 * stone, buying one through the Soomla store events, watching a video ad, or exiting to the result
 * screen. die seeds the stone count and game-over count, hands an object tagged "map" to the
 * player's trigger handler and waits for the window. choice returns null for a button that is
 * absent, which the video tests rely on. revived checks the state that every revival has to
 * restore.
 */
using System;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class gameovertests : gametest
{
	/// <summary>
	/// Calls scenemanager.readrecord on every access, so each assertion reads the record as it
	/// stands at that moment.
	/// </summary>
	static savedata save { get { return scenemanager.readrecord(); } }

	/// <summary>
	/// Runs into a branch, sliding if asked, and waits for the continue window.
	/// </summary>
	static void die(int stones, int gameovers = 0, bool sliding = false)
	{
		run(3000, d => {
			d.m_stockitem.setValue(stockitemid.maseki, stones);
			d.m_gamesetting.gameovercount = gameovers;
		});
		host.frames(30);
		if(sliding) {
			GameObject.Find("game").SendMessage("onFlickDown");
			host.frames(2);
			Assert.Equal(playerstate.sliding, gamemanager.m_playerroot.getState());
		}
		// The object is passed straight to OnTriggerEnter, so the hit does not depend on any
		// physics step, only on the "map" tag.
		GameObject branch = host.make("branch");
		branch.tag = "map";
		GameObject.Find("playercollision").SendMessage("OnTriggerEnter", branch.AddComponent<Collider>());
		// Allows up to 180 frames for the window, then one more frame before any button is looked
		// up.
		Assert.True(host.until(() => GameObject.Find("continuewindow(Clone)") != null, 180));
		host.frames(1);
	}

	static Button choice(string name)
	{
		GameObject obj = GameObject.Find("window/button/" + name);
		return obj == null ? null : obj.GetComponent<Button>();
	}

	static void revived()
	{
		// Every revival has to close the window, return to gameseq.play, set timeScale back to 1
		// and clear the dead flag.
		host.frames(1);
		Assert.Null(GameObject.Find("continuewindow(Clone)"));
		Assert.Equal(gameseq.play, gamemanager.m_gameseq);
		Assert.Equal(1.0f, Time.timeScale);
		Assert.False(gamemanager.checkConditionFlag(conditionflag.dead));
	}

	[Fact]
	public void a_death_opens_the_continue_window_and_a_magic_stone_revives()
	{
		die(2);
		// The death alone already counts one game over in the record, before any choice is made.
		Assert.Equal(1, save.m_gamesetting.gameovercount);
		Assert.Equal("復活する", GameObject.Find("window/button/consume/label").GetComponent<Text>().text);
		choice("consume").onClick.Invoke();

		revived();
		// Two stones minus the one spent leaves 1, and totalmaseki counts the one consumed.
		Assert.Equal(1, save.m_stockitem.getValue(stockitemid.maseki));
		Assert.Equal(1, save.m_bookkeeping.getValue((int)bookkeepingid.totalmaseki));
	}

	[Fact]
	public void a_revival_after_a_death_while_sliding_stands_at_full_height_again()
	{
		die(1, 0, true);
		choice("consume").onClick.Invoke();

		revived();
		// The capsule goes back to height 2 even though the death came while sliding, when it is
		// 0.5.
		Assert.Equal(2.0f, GameObject.Find("playercollision").GetComponent<CapsuleCollider>().height);
	}

	[Fact]
	public void without_a_stone_the_purchase_comes_back_unpaid_and_credits_nothing()
	{
		die(0);
		Assert.Equal("購入で即復活", GameObject.Find("window/button/consume/label").GetComponent<Text>().text);
		choice("consume").onClick.Invoke();
		// While the purchase is pending exit is disabled; two frames later it is enabled again,
		// the window stays open, no stone is credited and tempPurchID is null.
		Assert.False(choice("exit").interactable);
		host.frames(2);

		Assert.True(choice("exit").interactable);
		Assert.NotNull(GameObject.Find("continuewindow(Clone)"));
		Assert.Equal(0, save.m_stockitem.getValue(stockitemid.maseki));
		Assert.Null(WelrenoStoreScript.tempPurchID);
	}

	[Fact]
	public void a_purchase_that_the_market_confirms_revives_at_once()
	{
		die(0);
		choice("consume").onClick.Invoke();
		host.frames(1);
		// A confirmed "item_maseki" purchase revives the player at once and leaves the stone count
		// at 0.
		StoreEvents.OnMarketPurchase("item_maseki");

		revived();
		Assert.Null(WelrenoStoreScript.tempPurchID);
		Assert.Equal(0, save.m_stockitem.getValue(stockitemid.maseki));
	}

	[Fact]
	public void the_video_is_offered_when_its_threshold_is_reached_and_watching_it_revives()
	{
		die(0);
		// With no earlier game overs the ad button is absent, so choice returns null.
		Assert.False(choice("ad") != null);

		host.begin(m_dir);
		// Ten earlier game overs make this death reach the threshold: the ad button appears and
		// the count read back is 0, so the counter resets when the video is offered.
		die(0, 10);
		Assert.Equal(0, save.m_gamesetting.gameovercount);
		choice("ad").onClick.Invoke();
		host.frames(1);
		revived();
	}

	[Fact]
	public void a_skipped_video_gives_the_buttons_back()
	{
		die(0, 10);
		// Setting Advertisement.result to Skipped makes the ad report a skip, after which the
		// window stays open and exit works again.
		UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Skipped;
		choice("ad").onClick.Invoke();
		host.frames(2);

		Assert.True(choice("exit").interactable);
		Assert.NotNull(GameObject.Find("continuewindow(Clone)"));
	}

	[Fact]
	public void exit_shows_the_result_whose_top_goes_to_the_title_after_the_interstitial_and_retry_plays_again()
	{
		foreach(string button in new[] { "top", "retry" }) {
			// Each pass starts over with host.begin, so "top" and "retry" are each tested from a
			// new death.
			host.begin(m_dir);
			die(0);
			choice("exit").onClick.Invoke();
			Assert.True(host.until(() => GameObject.Find("result/button/retry") != null, 300));
			GameObject.Find("result/button/" + button).GetComponent<Button>().onClick.Invoke();
			if(button == "top") {
				// Pressing top first sets AdsControll.instance.InterEvent to cancel, and the title
				// loads afterwards.
				Assert.Equal(AdsEvent.cancel, AdsControll.instance.InterEvent);
				Assert.True(host.until(() => host.settled(sceneid.title), 600));
			} else {
				// Retry passes through gameseq.end before returning to play, with
				// gamedemo.m_isShortdemo set.
				Assert.True(host.until(() => gamemanager.m_gameseq == gameseq.end, 120));
				Assert.True(host.until(() => gamemanager.m_gameseq == gameseq.play, 1200));
				Assert.True(gamedemo.m_isShortdemo);
			}
		}
	}
}
