/*
 * Checks the scene menu spawned as "scenebutton(Clone)": which buttons can be pressed for the
 * save's flags, that each opens its scene and is disabled there, and the mail mark on the record
 * button. title replaces the whole flag word through let and sets the next login time before
 * opening the title.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class menutests : gametest
{
	static Transform menu { get { return GameObject.Find("scenebutton(Clone)").transform; } }

	static Button button(int no)
	{
		return menu.GetChild(no).GetComponent<Button>();
	}

	static void title(settingflag.flagval flags)
	{
		presave(d => {
			d.m_gamesetting.nextlogintime = DateTime.Now.AddHours(1).ToBinary();
			d.m_gamesetting.flag.let((int)flags);
		});
		play("title", sceneid.title);
	}

	[Fact]
	public void each_button_opens_its_scene_and_the_current_scenes_button_is_off()
	{
		title(settingflag.flagval.firstplay | settingflag.flagval.stageclear);
		sceneid[] order = { sceneid.taro, sceneid.bookkeeping, sceneid.shop, sceneid.lithograph, sceneid.help, sceneid.title };

		foreach(sceneid next in order) {
			// Button 0 is the title and the rest follow sceneid order from taro, so taro is button
			// 1 and bookkeeping button 2.
			int no = next == sceneid.title ? 0 : (int)next - (int)sceneid.taro + 1;
			Assert.True(button(no).interactable);
			button(no).onClick.Invoke();
			// The scene name is given as the failure message so a stuck scene is named.
			Assert.True(host.until(() => host.settled(next)), next.ToString());
			Assert.False(button(no).interactable);
		}
	}

	[Fact]
	public void taro_stays_locked_until_the_first_stage_clear()
	{
		title(settingflag.flagval.firstplay);
		// Without stageclear, taro stays disabled after a scene change and after
		// disableSceneButton true then false, while the title button is enabled.
		Assert.False(button(1).interactable);
		Assert.True(button(2).interactable);

		button(2).onClick.Invoke();
		Assert.True(host.until(() => host.settled(sceneid.bookkeeping)));
		Assert.False(button(1).interactable);
		scenemanager.disableSceneButton(true);
		scenemanager.disableSceneButton(false);
		Assert.False(button(1).interactable);
		Assert.True(button(0).interactable);
	}

	[Fact]
	public void the_record_button_shows_the_mail_mark_from_the_save()
	{
		title(settingflag.flagval.firstplay);
		// The record button shows record0 without mailmark and record1 with it.
		Assert.Equal("record0", button(2).GetComponent<Image>().sprite.name);

		host.begin(m_dir);
		title(settingflag.flagval.firstplay | settingflag.flagval.mailmark);
		Assert.Equal("record1", button(2).GetComponent<Image>().sprite.name);
	}
}
