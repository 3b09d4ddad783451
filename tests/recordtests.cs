/*
 * Checks the record plates in the bookkeeping scene, built from a save with a best distance of
 * 3000 and a best floor of 10. plate finds a plate by how its label starts, using the floor label
 * for index 1 and the distance label for any other index, and returns null when none matches.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class recordtests : gametest
{
	static string plate(int index, string child)
	{
		Transform list = GameObject.Find("platelist").transform;
		foreach(Transform p in list) {
			if(p.Find("label").GetComponent<Text>().text.StartsWith(index == 1 ? "最高到達層" : "最高到達距離")) {
				return p.Find(child).GetComponent<Text>().text;
			}
		}
		return null;
	}

	static void bookkeeping(bool allclear)
	{
		presave(d => {
			d.m_bookkeeping.setValue((int)bookkeepingid.maxdistance, 3000);
			d.m_bookkeeping.setValue((int)bookkeepingid.maxfloor, 10);
			if(allclear) {
				d.m_gamesetting.flag.set(settingflag.flagval.allclear);
			}
		});
		play("bookkeeping", sceneid.bookkeeping);
	}

	[Fact]
	public void each_record_plate_shows_its_label_and_value_and_the_floor_counts_from_one()
	{
		bookkeeping(false);

		// Nine plates are listed.
		Assert.Equal(9, GameObject.Find("platelist").transform.childCount);
		Assert.Equal("3000m", plate(0, "valuetext"));
		Assert.Equal("最高到達層", plate(1, "label"));
		// The stored floor 10 is shown as 11 because floors are displayed counting from one.
		Assert.Equal("11層", plate(1, "valuetext"));
	}

	[Fact]
	public void after_all_clear_the_floor_shows_a_star_and_every_floor()
	{
		bookkeeping(true);

		Assert.Equal("最高到達層★", plate(1, "label"));
		// After allclear the label gains a star and the value shows 35, the floor checkFloor
		// reaches at MAXGROWTH.
		Assert.Equal("35層", plate(1, "valuetext"));
	}
}
