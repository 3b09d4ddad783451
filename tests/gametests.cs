/*
 * Plays the game scene and checks its parts: floors, coins and letters banked during a climb, lane
 * changes, jumps and slides from keys and flicks, the guide's bubble after a pause, centred
 * commonnumber layout, helper timers and how map blocks join. Most tests start with run(3000),
 * drive the game by calling handlers through SendMessage and by stepping frames with host.frames
 * and host.until. They then read the ui parameters, gamemanager statics and the record.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class gametests : gametest
{
	/// <summary>
	/// Looked up on every access, so it always gives the current scene's player collider.
	/// </summary>
	static Collider player { get { return GameObject.Find("playercollision").GetComponent<Collider>(); } }

	static long ui(uiparameterid id)
	{
		// The method name ui hides the type ui inside this class, so global:: is needed to reach
		// the type.
		return global::ui.getParameter(id).get();
	}

	[Fact]
	public void a_run_climbs_through_two_stages_banks_its_items_and_ends_in_the_clear_result_and_the_goal()
	{
		run(3000);
		// A run seeded with 3000 growth clears at a distance of 750.
		Assert.Equal(750, GameObject.Find("game").GetComponent<gamemanager>().cleardistance);
		Assert.Equal(1, ui(uiparameterid.floor));
		GameObject coin = null;
		// Waits for the first coin instance to exist, then touches it by sending OnTriggerEnter
		// with the player collider.
		Assert.True(host.until(() => (coin = GameObject.Find("p_00(Clone)")) != null));
		coin.SendMessage("OnTriggerEnter", player);
		Assert.Equal(1, ui(uiparameterid.coin));

		// Reaching floor 2 moves the collected coin into the record's coin stock and totalcoin,
		// and the coin counter on screen drops back to 0.
		Assert.True(host.until(() => ui(uiparameterid.floor) == 2));
		Assert.Equal(1, scenemanager.readrecord().m_stockitem.getValue(stockitemid.coin));
		Assert.Equal(1, scenemanager.readrecord().m_bookkeeping.getValue((int)bookkeepingid.totalcoin));
		Assert.Equal(0, ui(uiparameterid.coin));
		// Once the distance passes 1400, letter 0 is received and the mailmark flag is set.
		Assert.True(host.until(() => gamemanager.m_pastDist > 1400));
		Assert.Equal(letterstatusid.receive, scenemanager.readrecord().m_letter.get(0));
		Assert.True(scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.mailmark));

		Assert.True(host.until(() => GameObject.Find("stageclear(Clone)") != null));
		Assert.Equal(11, ui(uiparameterid.floor));
		Assert.True(host.until(() => GameObject.Find("result/button/top") != null, 600));
		// After a clear, the result's top button carries the close label and leads to the goal
		// scene, not the title.
		Assert.Equal("閉じる", GameObject.Find("result/button/top/Text").GetComponent<Text>().text);
		GameObject.Find("result/button/top").GetComponent<Button>().onClick.Invoke();
		Assert.True(host.until(() => host.settled(sceneid.goal)));
	}

	[Fact]
	public void arrow_keys_and_flicks_change_lanes_and_jump_and_slide()
	{
		run(3000);
		GameObject game = GameObject.Find("game");
		// The left arrow puts the player in lane 0, and a right flick then puts them in lane 1.
		Input.Press(KeyCode.LeftArrow);
		Assert.True(host.until(() => playerroot.getLine() == 0 && gamemanager.m_playerroot.getState() == playerstate.moveup, 60));
		game.SendMessage("onFlickRight");
		host.frames(1);
		Assert.True(host.until(() => playerroot.getLine() == 1 && gamemanager.m_playerroot.getState() == playerstate.moveup, 60));
		// Left and right pressed in one frame end in lane 0, so only the left press takes effect.
		Input.Press(KeyCode.LeftArrow);
		Input.Press(KeyCode.RightArrow);
		host.frames(1);
		Assert.True(host.until(() => gamemanager.m_playerroot.getState() == playerstate.moveup, 60));
		Assert.Equal(0, playerroot.getLine());

		host.frames(1);
		Input.Press(KeyCode.UpArrow);
		host.frames(1);
		Assert.Equal(playerstate.jump, gamemanager.m_playerroot.getState());
		Assert.True(host.until(() => gamemanager.m_playerroot.getState() == playerstate.moveup, 60));
		host.frames(1);
		// A down flick shrinks the capsule from height 2 to 0.5 while sliding and restores it once
		// the player is back to moveup.
		game.SendMessage("onFlickDown");
		host.frames(1);
		Assert.Equal(playerstate.sliding, gamemanager.m_playerroot.getState());
		Assert.Equal(0.5f, player.GetComponent<CapsuleCollider>().height);
		Assert.True(host.until(() => gamemanager.m_playerroot.getState() == playerstate.moveup, 60));
		Assert.Equal(2.0f, player.GetComponent<CapsuleCollider>().height);
	}

	[Fact]
	public void a_message_during_the_forced_slide_out_after_a_pause_brings_the_bubble_back_with_its_text()
	{
		// Builds the guide by hand from a root, a bubble child and a Text under it; one frame
		// passes before it is activated.
		GameObject kawazu = host.make("welreno");
		GameObject bubble = host.make("bubble", kawazu);
		host.make("text", bubble).AddComponent<Text>();
		kawazu.AddComponent<gamekawazu>();
		host.frames(1);
		kawazu.SetActive(true);
		// The goal action is interrupted by one frame at timeScale 0; the mail action sent ten
		// frames after resuming still has to bring the bubble back with its text.
		kawazu.SendMessage("action", gamekawazu.actionid.goal);
		host.frames(40);
		Time.timeScale = 0;
		host.frames(1);
		Time.timeScale = 1;
		host.frames(10);
		kawazu.SendMessage("action", gamekawazu.actionid.mail);
		host.frames(60);

		Assert.True(bubble.activeSelf);
		Assert.Equal("手紙を見つけたぞい！", bubble.GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void a_centred_number_sits_around_its_anchor_and_outlives_another_number()
	{
		Sprite[] digits = new Sprite[10];
		for(int i = 0; i < digits.Length; i++) {
			// Every digit sprite is 20 pixels wide, which sets the spacing checked below.
			digits[i] = new Sprite { rect = new Rect(0, 0, 20, 20) };
		}
		commonnumber[] numbers = new commonnumber[2];
		for(int i = 0; i < numbers.Length; i++) {
			GameObject obj = host.make("number" + i);
			obj.AddComponent<Image>();
			numbers[i] = obj.AddComponent<commonnumber>();
			numbers[i].align = commonnumber.alignid.center;
			numbers[i].init(digits);
		}
		// The second number is destroyed before the first is set, so the first must keep working
		// on its own.
		UnityEngine.Object.Destroy(numbers[1].gameObject);
		host.frames(1);
		// For 123 centred, the hundreds digit sits at -20 and the tens digit at 0 inside the
		// number, and the number itself moves to x 20.
		numbers[0].setValue(123);

		Assert.Equal(-20, GameObject.Find("number0/num100").GetComponent<RectTransform>().anchoredPosition.x);
		Assert.Equal(0, GameObject.Find("number0/num10").GetComponent<RectTransform>().anchoredPosition.x);
		Assert.Equal(20, numbers[0].GetComponent<RectTransform>().anchoredPosition.x);
	}

	[Fact]
	public void cancelled_helpers_end_on_the_next_frame_and_a_helper_that_ran_out_counts_again()
	{
		run(3000);
		itemmanager.setHelper(itemtype.h_00);
		// Both helpers are cancelled together, and two frames later both usehelper flags are
		// clear.
		itemmanager.setHelper(itemtype.h_02, 0.1f);
		host.frames(1);
		itemmanager.cancelHelper();
		host.frames(2);
		Assert.False(gamemanager.checkConditionFlag(conditionflag.usehelper0));
		Assert.False(gamemanager.checkConditionFlag(conditionflag.usehelper2));

		// h_03 is set, allowed to run out and set again, so totalwing counts 2.
		itemmanager.setHelper(itemtype.h_03, 0.1f);
		Assert.True(host.until(() => !gamemanager.checkConditionFlag(conditionflag.usehelper3), 600));
		itemmanager.setHelper(itemtype.h_03, 0.1f);
		Assert.Equal(2, scenemanager.readrecord().m_bookkeeping.getValue((int)bookkeepingid.totalwing));
	}

	[Fact]
	public void after_the_map_goes_down_a_block_and_up_again_every_block_joins_the_one_below()
	{
		run(3000);
		// Four times the map steps one block down and back up.
		for(int i = 0; i < 4; i++) {
			int block = map.m_currentBlock;
			map.setBlock(block - 1);
			map.setBlock(block);
		}

		// Checks each adjacent pair in m_blockcontainer: a block's end must equal the next block's
		// front.
		for(int i = 0; i + 1 < map.m_blockcontainer.Length; i++) {
			int below = map.m_blockdic.data[map.m_blockcontainer[i].blockid].end;
			Assert.Equal(below, map.m_blockdic.data[map.m_blockcontainer[i + 1].blockid].front);
		}
	}
}
