/*
 * Checks that a value written into the live record is saved at a scene change and read back after
 * a restart, and that loading with no save file gives zeroed data with each part built.
 */
using UnityEngine;
using Xunit;

public class savetests : gametest
{
	[Fact]
	public void a_value_written_through_writerecord_is_saved_at_a_scene_change_and_loaded_after_a_restart()
	{
		host.open("start");
		Assert.True(host.until(() => scenemanager.readrecord() != null));
		scenemanager.writerecord().m_bookkeeping.setValue((int)bookkeepingid.growth, 4321);
		// Reaching the ci scene is the scene change at which the edited record gets written.
		Assert.True(host.until(() => host.current == sceneid.ci));

		EngineLoop.Restart();
		// After the restart nothing is held in memory, so the value can only come from disk.
		Assert.Null(scenemanager.readrecord());
		Assert.Equal(4321, record.load().m_bookkeeping.getValue((int)bookkeepingid.growth));
	}

	[Fact]
	public void a_missing_save_gives_fresh_data_with_every_part_built()
	{
		savedata data = record.load();

		Assert.Equal(0, data.m_stockitem.getValue(stockitemid.mana));
		Assert.Equal(0, data.m_bookkeeping.getValue((int)bookkeepingid.maxfloor));
		Assert.Equal(0, data.m_letter.getOwnnum());
		Assert.False(data.m_gamesetting.flag.check(settingflag.flagval.firstplay));
		Assert.Equal(0, data.m_lithograph.partsnum);
	}
}
