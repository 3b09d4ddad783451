/*
 * Checks the help scene's volume rows and page arrows, and the egg exchange dialog in the
 * lithograph scene. lit counts the dot images under a row's base/value whose sprite is named "on".
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class helptests : gametest
{
	static int lit(string row)
	{
		int on = 0;
		foreach(Transform dot in GameObject.Find(row + "/base/value").transform) {
			on += dot.GetComponent<Image>().sprite.name == "on" ? 1 : 0;
		}
		return on;
	}

	[Fact]
	public void the_help_pages_turn_and_the_volume_rows_light_a_dot_per_tenth_of_the_saved_volume()
	{
		presave(d => {
			d.m_gamesetting.bgmvolume = 0.3f;
			d.m_gamesetting.sevolume = 1.0f;
		});
		play("help", sceneid.help);

		// A volume of 0.3 lights 3 dots and 1.0 lights all 10.
		Assert.Equal(3, lit("bgmvolume"));
		Assert.Equal(10, lit("sevolume"));
		Button right = GameObject.Find("tutorialobj/Seki_tap_R").GetComponent<Button>();
		right.onClick.Invoke();
		// After one right press the left arrow exists, so it is only shown past the first page.
		Assert.True(GameObject.Find("tutorialobj/Seki_tap_L") != null);
		GameObject.Find("webclosebutton").GetComponent<Button>().onClick.Invoke();
	}

	[Fact]
	public void the_exchange_dialog_offers_a_piece_for_every_20_eggs_and_hides_again()
	{
		presave(d => d.m_stockitem.setValue(stockitemid.egg, 45));
		play("lithograph", sceneid.lithograph);

		// From 45 eggs, 40 can be exchanged for 2 pieces at 20 eggs each, and the 5 left over are
		// not offered.
		Assert.Equal("金の卵40個を石版の欠片2枚と\n交換することができます　　　\n交換しますか？", GameObject.Find("exchange/dialog/Text").GetComponent<Text>().text);
		// activate(false, 0) removes the dialog, so "exchange" is no longer found.
		exchangedialog.activate(false, 0);
		Assert.Null(GameObject.Find("exchange"));
	}

	[Fact]
	public void with_fewer_than_20_eggs_no_exchange_is_offered()
	{
		// Nineteen eggs are one short of a piece, so no dialog appears.
		presave(d => d.m_stockitem.setValue(stockitemid.egg, 19));
		play("lithograph", sceneid.lithograph);

		Assert.Null(GameObject.Find("exchange"));
	}
}
