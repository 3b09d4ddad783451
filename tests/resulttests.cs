/*
 * Follows a run into the game result window and checks what it writes to the record: bests kept
 * unless they are beaten, the distance and coins of the run, experience added only once and the
 * level-up shown. toresult waits up to 5000 frames for the result window and then one more frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class resulttests : gametest
{
	static savedata save { get { return scenemanager.readrecord(); } }

	static long book(bookkeepingid id)
	{
		return save.m_bookkeeping.getValue((int)id);
	}

	static GameObject levelup { get { return GameObject.Find("gameresult(Clone)/levelup"); } }

	static void toresult()
	{
		Assert.True(host.until(() => GameObject.Find("gameresult(Clone)") != null, 5000));
		host.frames(1);
	}

	[Fact]
	public void the_clear_result_keeps_the_bests_adds_the_experience_once_and_shows_the_level_up()
	{
		run(3000);
		// Four coins added to the counter before the result end up in bookkeeping coin.
		ui.getParameter(uiparameterid.coin).add(4);
		toresult();

		Assert.Equal(3000, book(bookkeepingid.maxdistance));
		Assert.Equal(10, book(bookkeepingid.maxfloor));
		Assert.Equal(3000, book(bookkeepingid.onetimedistance));
		Assert.Equal(4, book(bookkeepingid.coin));
		Assert.Equal("3000", GameObject.Find("result/text/score").GetComponent<Text>().text);
		Assert.True(host.until(() => levelup != null, 120));
		// A 3000 run gives 3000 experience and raises level 0 to 2; a second addExp adds nothing.
		Assert.Equal(2, save.m_gamesetting.level);
		Assert.Equal(3000, save.m_gamesetting.exp);
		Assert.Equal(0, gamemanager.addExp());
		Assert.Equal(3000, save.m_gamesetting.exp);
	}

	[Fact]
	public void a_run_without_a_level_up_goes_straight_to_its_button_and_a_worse_run_keeps_the_best()
	{
		// A 900 run against stored bests of 5000 and 20 brings no level-up, so the button appears
		// at once and both bests stay.
		run(900, d => {
			d.m_bookkeeping.setValue((int)bookkeepingid.maxdistance, 5000);
			d.m_bookkeeping.setValue((int)bookkeepingid.maxfloor, 20);
		});
		toresult();

		Assert.True(host.until(() => GameObject.Find("result/button/top") != null, 240));
		Assert.Null(levelup);
		Assert.Equal(0, save.m_gamesetting.level);
		Assert.Equal(5000, book(bookkeepingid.maxdistance));
		Assert.Equal(20, book(bookkeepingid.maxfloor));
	}

	[Fact]
	public void the_best_floor_stops_at_the_last_floor_of_the_last_stage()
	{
		// The run starts 400 short of MAXGROWTH with a stored best floor of 30.
		gamemanager.m_pastDist = gamemanager.MAXGROWTH - 400;
		run(gamemanager.MAXGROWTH, d => d.m_bookkeeping.setValue((int)bookkeepingid.maxfloor, 30));
		toresult();

		// The best floor stops at (getStageMax() + 1) * 7 - 1, the last floor of the last stage,
		// which is 34 with the 35 floors seen elsewhere.
		Assert.Equal((scenemanager.m_gametable.m_stagedist.getStageMax() + 1) * 7 - 1, book(bookkeepingid.maxfloor));
	}
}
