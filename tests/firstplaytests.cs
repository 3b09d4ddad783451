/*
 * Walks the first-play tutorial pages with the left and right arrow buttons and checks when each
 * arrow shows, which picture is shown and that the last page is marked as seen. It then presses
 * start, waits for the title scene and, after restart, reads the firstplay flag through
 * record.load.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class firstplaytests : gametest
{
	[Fact]
	public void the_tutorial_pages_turn_and_start_sets_first_play_and_goes_to_the_title()
	{
		play("firstplay", sceneid.firstplay);
		Transform pages = GameObject.Find("tutorialobj").transform;
		Button left = pages.Find("Seki_tap_L").GetComponent<Button>();
		Button right = pages.Find("Seki_tap_R").GetComponent<Button>();
		Text said = pages.Find("welreno/message/kawazutext").GetComponent<Text>();
		// On the first page only the right arrow is active.
		Assert.False(left.gameObject.activeSelf);
		Assert.Equal("樹の上を目指すのじゃ", said.text);

		right.onClick.Invoke();
		Assert.True(left.gameObject.activeSelf);
		Assert.Equal("Sprites/help/Tutorial/Help_img_2", pages.Find("Help_img").GetComponent<Image>().sprite.name);
		left.onClick.Invoke();
		Assert.False(left.gameObject.activeSelf);
		// After the left press the tutorial is back on page one, so nine right presses reach page
		// ten, where the right arrow hides and m_isSeenLastPage is set.
		for(int i = 0; i < 9; i++) {
			right.onClick.Invoke();
		}
		Assert.False(right.gameObject.activeSelf);
		Assert.True(pages.GetComponent<tutorial>().m_isSeenLastPage);

		GameObject.Find("startbutton").GetComponent<Button>().onClick.Invoke();
		Assert.True(host.until(() => host.settled(sceneid.title)));
		restart();
		Assert.True(record.load().m_gamesetting.flag.check(settingflag.flagval.firstplay));
	}
}
