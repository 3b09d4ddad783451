/*
 * Drives the parameter editor opened from the title screen and the in-game debug buttons by
 * invoking their button click listeners directly. It then checks the rows the editor displays, the
 * record read back through scenemanager.readrecord, the condition flags and Time.timeScale. The
 * editor tests seed the save with presave, open the title scene, press the editor button and wait
 * two frames before reading any row.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class debugtests : gametest
{
	static void press(string name)
	{
		// Calls the onClick listeners without going through UI input, so a missing object or
		// Button throws instead of quietly doing nothing.
		GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
	}

	static string shown(int row)
	{
		// Rows are found by child index under "valuebutton": the seeded values show row 0 holds
		// growth and row 6 the magic stone count.
		return GameObject.Find("valuebutton").transform.GetChild(row).GetChild(0).GetComponent<Text>().text;
	}

	[Fact]
	public void the_editor_reads_the_save_edits_within_the_bounds_and_writes_it_back()
	{
		presave(d => {
			d.m_bookkeeping.setValue((int)bookkeepingid.growth, 5000);
			d.m_gamesetting.level = 2;
			d.m_stockitem.setValue(stockitemid.maseki, 3);
			d.m_gamesetting.nextlogintime = DateTime.Now.AddHours(1).ToBinary();
		});
		play("title", sceneid.title);
		press("parameditbutton");
		host.frames(2);
		Assert.Equal("5000", shown(0));
		Assert.Equal("3", shown(1));
		Assert.Equal("3", shown(6));

		// Two "up" presses and one "plus" take growth from 5000 to 5100, so the step after two ups
		// is 100.
		press("up");
		press("up");
		press("plus");
		Assert.Equal("5100", shown(0));
		press("row1");
		press("plus");
		press("plus");
		Assert.Equal("150", shown(1));
		// Two "down" presses and one "minus" take the stone count from 3 to 2, a step of 1.
		press("row6");
		press("down");
		press("down");
		press("minus");
		Assert.Equal("2", shown(6));
		// Three ups make the step large enough that "minus" would go below the lower bound, so
		// growth stops at gamemanager.cleardistance_initialize.
		press("row0");
		press("up");
		press("up");
		press("up");
		press("minus");
		Assert.Equal(((long)gamemanager.cleardistance_initialize).ToString(), shown(0));
		// Closing writes the edits back to the record and removes "editscreen", which is why the
		// record is only read after this press.
		press("close");

		savedata save = scenemanager.readrecord();
		Assert.Equal((long)gamemanager.cleardistance_initialize, save.m_bookkeeping.getValue((int)bookkeepingid.growth));
		Assert.Equal(2, save.m_stockitem.getValue(stockitemid.maseki));
		Assert.Null(GameObject.Find("editscreen"));
	}

	[Fact]
	public void the_level_written_back_takes_the_experience_of_its_row()
	{
		presave(d => d.m_gamesetting.nextlogintime = DateTime.Now.AddHours(1).ToBinary());
		play("title", sceneid.title);
		press("parameditbutton");
		host.frames(2);
		press("row1");
		press("plus");
		press("plus");
		press("close");

		Assert.Equal(2, scenemanager.readrecord().m_gamesetting.level);
		Assert.Equal(scenemanager.m_gametable.m_level.data[2].exp, scenemanager.readrecord().m_gamesetting.exp);
	}

	[Fact]
	public void the_game_debug_buttons_toggle_the_hit_flags_and_the_speed()
	{
		run(3000);
		press("gamedebug/collision");
		Assert.True(gamemanager.checkConditionFlag(conditionflag.dbgenemyhitoff));
		Assert.True(gamemanager.checkConditionFlag(conditionflag.dbgmaphitoff));
		Assert.Equal("ヒット判定オフ", GameObject.Find("collisiontext").GetComponent<Text>().text);
		press("gamedebug/collision");
		Assert.False(gamemanager.checkConditionFlag(conditionflag.dbgmaphitoff));

		press("gamedebug/skip");
		Assert.Equal(20, Time.timeScale);
		press("gamedebug/skip");
		Assert.Equal(1, Time.timeScale);
	}
}
