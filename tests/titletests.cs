/*
 * Checks the title scene's login bonus, the kanikama release, the start button slide and the
 * character selection. title() opens the title and waits until it is showing with no fade running,
 * then runs two more frames so the bonus dialog has a chance to appear. The dialog and waitingtap
 * properties tell which of the two screens is up. Several tests restart on the same save folder to
 * check what was written.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class titletests : gametest
{
	static int mana { get { return scenemanager.readrecord().m_stockitem.getValue(stockitemid.mana); } }

	static void title()
	{
		host.open("title");
		Assert.True(host.until(() => host.current == sceneid.title && !scenemanager.isFading()));
		host.frames(2);
	}

	static bool dialog { get { return GameObject.Find("bonusdialog") != null; } }
	static bool waitingtap { get { return GameObject.Find("tapscreen") != null && !dialog; } }

	[Fact]
	public void a_first_visit_grants_3000_mana_due_again_in_three_hours_and_a_tap_goes_to_first_play()
	{
		title();

		Assert.True(dialog);
		Assert.Equal(3000, mana);
		TimeSpan due = DateTime.FromBinary(scenemanager.readrecord().m_gamesetting.nextlogintime) - DateTime.Now;
		// The next bonus must fall due in three hours, allowing a minute for the test's own run.
		Assert.InRange(due.TotalMinutes, 179, 180);
		// The first tap closes the dialog and the second leaves for firstplay.
		tap();
		Assert.True(waitingtap);
		tap();
		Assert.True(host.until(() => host.settled(sceneid.firstplay)));
		restart();
		// The 3000 granted must be on disk, not only in memory.
		Assert.Equal(3000, record.load().m_stockitem.getValue(stockitemid.mana));
	}

	[Fact]
	public void the_next_bonus_is_100_once_due_and_none_before()
	{
		presave(d => d.m_gamesetting.nextlogintime = DateTime.Now.AddMinutes(1).ToBinary());
		title();
		Assert.True(waitingtap);
		Assert.Equal(0, mana);

		// A clean engine starts on the same folder, and the next bonus is then set one second in
		// the past, so 100 is granted.
		host.begin(m_dir);
		presave(d => d.m_gamesetting.nextlogintime = DateTime.Now.AddSeconds(-1).ToBinary());
		title();
		Assert.True(dialog);
		Assert.Equal(100, mana);
	}

	[Fact]
	public void max_floor_34_releases_kanikama_and_announces_it_once()
	{
		presave(d => {
			d.m_gamesetting.nextlogintime = DateTime.Now.AddHours(1).ToBinary();
			d.m_bookkeeping.setValue((int)bookkeepingid.maxfloor, 33);
		});
		title();
		Assert.False(scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.releasekanikama));
		Assert.True(waitingtap);

		host.begin(m_dir);
		// The login time set an hour ahead is still in the save file, so no login bonus is due
		// here.
		presave(d => d.m_bookkeeping.setValue((int)bookkeepingid.maxfloor, 34));
		title();
		Assert.True(dialog);
		Assert.Contains("かにかま", GameObject.Find("bonusdialog").GetComponentInChildren<Text>().text);
		tap();
		Assert.True(waitingtap);

		// After a restart the release is not announced again, and enablekanikama is now set.
		restart();
		title();
		Assert.True(scenemanager.readrecord().m_gamesetting.flag.check(settingflag.flagval.enablekanikama));
		Assert.True(waitingtap);
	}

	[Fact]
	public void after_first_play_a_tap_slides_the_start_button_in_and_enables_it_at_the_end()
	{
		presave(d => {
			d.m_gamesetting.nextlogintime = DateTime.Now.AddHours(1).ToBinary();
			d.m_gamesetting.flag.set(settingflag.flagval.firstplay);
		});
		title();
		Button start = GameObject.Find("startbutton").GetComponent<Button>();
		Assert.False(start.interactable);
		tap();

		// The button becomes usable only when its slide ends at x 0, within 120 frames.
		Assert.True(host.until(() => start.interactable, 120));
		Assert.Equal(0, start.transform.localPosition.x);
		Assert.True(GameObject.Find("scenebutton(Clone)").transform.localPosition.y > -960);
		Assert.False(scenemanager.m_firstTitle);
	}

	[Fact]
	public void with_kanikama_enabled_the_models_slide_apart_and_the_selection_opens_and_saves_the_choice()
	{
		presave(d => {
			d.m_gamesetting.nextlogintime = DateTime.Now.AddHours(1).ToBinary();
			d.m_gamesetting.flag.set(settingflag.flagval.firstplay);
			d.m_gamesetting.flag.set(settingflag.flagval.releasekanikama);
			d.m_gamesetting.flag.set(settingflag.flagval.enablekanikama);
		});
		title();
		tap();

		Assert.True(host.until(() => GameObject.Find("charselect") != null, 120));
		Transform models = GameObject.Find("3d").transform;
		// The models must sit at ±0.8, to a precision of three decimal places.
		Assert.Equal(-0.8f, models.GetChild(0).position.x, 3);
		Assert.Equal(0.8f, models.GetChild(1).position.x, 3);
		// Choosing model 1 sets its animator state to moveup and the other model's state to wait,
		// and the choice is saved as characterid 1.
		GameObject.Find("game").GetComponent<scene_title>().selectCharacter(1);
		Assert.Equal((int)playerstate.moveup, models.GetChild(1).GetComponent<Animator>().GetInteger("state"));
		Assert.Equal((int)playerstate.wait, models.GetChild(0).GetComponent<Animator>().GetInteger("state"));
		restart();
		Assert.Equal(1, record.load().m_gamesetting.characterid);
	}
}
