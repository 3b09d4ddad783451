/*
 * Covers pausing in a run, scenemanager's yes/no dialog in a scene with the menu and in one
 * without, the init flag counting and settingflag bit operations. The pause test shows time has
 * stopped by comparing the player's height across ten frames.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class pausetests : gametest
{
	[Fact]
	public void the_pause_button_stops_scaled_time_and_shows_the_pause_screen_and_a_second_press_resumes()
	{
		run(3000);
		Button pause = GameObject.Find("pausebutton").GetComponent<Button>();
		pause.onClick.Invoke();

		// Pausing sets timeScale to 0, shows the pause screen and switches the icon to pauseicon0.
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("pausebutton/pausescreen"));
		Assert.Equal("pauseicon0", GameObject.Find("pausebutton/icon").GetComponent<Image>().sprite.name);
		float y = playerroot.getPosY();
		host.frames(10);
		Assert.Equal(y, playerroot.getPosY());
		pause.onClick.Invoke();
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("pausebutton/pausescreen"));
		host.frames(10);
		// After resuming, ten frames raise the player again.
		Assert.True(playerroot.getPosY() > y);
	}

	[Fact]
	public void the_yes_no_dialog_opens_over_the_blocker_blocks_the_menu_and_closes_with_its_answer()
	{
		presave(d => d.m_gamesetting.nextlogintime = DateTime.Now.AddHours(1).ToBinary());
		play("help", sceneid.help);
		// Child 6 of the menu is the blocker checked while the dialog is open.
		Transform menublock = GameObject.Find("scenebutton(Clone)").transform.GetChild(6);
		string answer = null;
		yesnoconfig config = new yesnoconfig();
		config.yesfunc = () => { answer = "yes"; return true; };
		config.nofunc = () => { answer = "no"; return true; };
		config.onCloseFunc = () => true;
		scenemanager.setYesNoButton(config);
		host.frames(1);

		// The open dialog brings a fade screen and shows the menu blocker; answering no runs
		// nofunc, and after the dialog closes the fade screen and blocker are gone.
		Assert.NotNull(GameObject.Find("canvasobject/fadescreen"));
		Assert.True(menublock.gameObject.activeSelf);
		GameObject.Find("canvasobject/yesno/no").GetComponent<Button>().onClick.Invoke();
		Assert.Equal("no", answer);
		Assert.True(host.until(() => GameObject.Find("canvasobject/yesno") == null, 60));
		Assert.Null(GameObject.Find("canvasobject/fadescreen"));
		Assert.False(menublock.gameObject.activeSelf);
	}

	[Fact]
	public void the_yes_no_dialog_opens_and_closes_in_a_scene_that_keeps_no_menu()
	{
		play("firstplay", sceneid.firstplay);
		bool answered = false;
		yesnoconfig config = new yesnoconfig();
		config.yesfunc = () => true;
		// The assignment expression gives true, so nofunc both records the answer and returns
		// true.
		config.nofunc = () => answered = true;
		scenemanager.setYesNoButton(config);
		host.frames(1);
		GameObject.Find("canvasobject/yesno/no").GetComponent<Button>().onClick.Invoke();

		Assert.True(answered);
		Assert.True(host.until(() => GameObject.Find("canvasobject/yesno") == null, 60));
	}

	[Fact]
	public void an_init_flag_cleared_twice_is_set_again_and_holds_the_scene_change()
	{
		host.open("help");
		host.frames(1);
		scenemanager.setInitFlag(3);
		Assert.True(scenemanager.checkInitFlags(4));
		scenemanager.unsetInitFlag(1);
		// The second unsetInitFlag(1) sets flag 1 again, so clearing 0 and 2 still leaves the
		// scene incomplete until flag 1 is cleared once more.
		scenemanager.unsetInitFlag(1);
		scenemanager.unsetInitFlag(0);
		scenemanager.unsetInitFlag(2);

		Assert.False(scenemanager.isInitComplete());
		Assert.True(scenemanager.checkInitFlags(2));
		scenemanager.unsetInitFlag(1);
		Assert.True(scenemanager.isInitComplete());
	}

	[Fact]
	public void settingflag_sets_and_clears_single_bits_and_checks_any_of_them()
	{
		settingflag flag = new settingflag();
		flag.set(settingflag.flagval.stageclear);
		flag.set(settingflag.flagval.mailmark);
		flag.unset(settingflag.flagval.mailmark);

		Assert.True(flag.check(settingflag.flagval.stageclear));
		Assert.False(flag.check(settingflag.flagval.mailmark));
		// check is true when any one of the given bits is set; let(0) clears every bit at once.
		Assert.True(flag.check(settingflag.flagval.stageclear | settingflag.flagval.allclear));
		flag.let(0);
		Assert.False(flag.check(settingflag.flagval.stageclear));
	}
}
