/*
 * Checks the tables loaded into gametable (stage distances, floors, player levels and speeds, map
 * block lists) and gamemanager's difficulty steps, level tables, start info packing and stage
 * environments. stages and levels build a new gametable on every access, so tables are never
 * shared between assertions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The tables and rules that the run rests on, on the data in Resources/xml.
/// </summary>
public class ruletests : gametest
{
	static stagedistance stages { get { return new gametable().m_stagedist; } }
	static playerlevel levels { get { return new gametable().m_level; } }

	[Fact]
	public void getFloor_counts_floors_of_a_seventh_of_each_stage_end_and_past_the_top_gives_one_more()
	{
		// Distance 200 is still floor 0 and 201 is floor 1, while 1400 is floor 6 and 1401 floor
		// 7: first-stage floors are 200 long, a seventh of 1400, and each includes its upper end.
		Assert.Equal(0, stages.getFloor(200));
		Assert.Equal(1, stages.getFloor(201));
		Assert.Equal(6, stages.getFloor(1400));
		Assert.Equal(7, stages.getFloor(1401));
		Assert.Equal(stages.checkFloor(7, 1900), stages.getFloor(1900));
		// At MAXGROWTH it returns 5 * FLOORNUM, one more than the last floor index of 34.
		Assert.Equal(5 * stagedistance.FLOORNUM, stages.getFloor(gamemanager.MAXGROWTH));
	}

	[Fact]
	public void checkFloor_moves_on_from_the_current_stage_and_never_back_to_an_earlier_one()
	{
		Assert.Equal(10, stages.checkFloor(0, 3000));
		// From floor 10 a distance of 100 gives 7, the first floor of the current stage, not a
		// floor of the stage before.
		Assert.Equal(7, stages.checkFloor(10, 100));
		Assert.Equal(35, stages.checkFloor(28, gamemanager.MAXGROWTH));
		Assert.Equal(35, stages.checkFloor(35, 0));
	}

	[Fact]
	public void getFloorDistance_splits_each_stage_evenly_and_the_last_floor_is_in_the_last_stage()
	{
		Assert.Equal(0, stages.getFloorDistance(0));
		Assert.Equal(1400, stages.getFloorDistance(7));
		// Floor 7 starts at 1400 and floor 8 at 1800, so second-stage floors are 400 apart.
		Assert.Equal(1800, stages.getFloorDistance(8));
		Assert.Equal(stages.getStageMax(), stages.getStage(34));
		// Floor 34 lies in the last stage, which starts at 21000, six seventh-steps in, using
		// integer division.
		Assert.Equal(21000 + 6 * ((gamemanager.MAXGROWTH - 21000) / 7), stages.getFloorDistance(34));
	}

	[Fact]
	public void the_level_is_the_last_one_whose_experience_is_reached_and_the_table_end_keeps_it()
	{
		// 999 experience stays at level 0, 1000 reaches 1 and 5999 gives 2. With long.MaxValue the
		// result is the last index, getMaxLevel() - 1, and a current level of 148 is kept.
		Assert.Equal(0, levels.check(0, 999));
		Assert.Equal(1, levels.check(0, 1000));
		Assert.Equal(2, levels.check(0, 5999));
		Assert.Equal(148, levels.check(148, long.MaxValue));
		Assert.Equal(levels.getMaxLevel() - 1, levels.check(0, long.MaxValue));
	}

	[Fact]
	public void blocks_listed_with_a_negative_index_are_dropped_and_the_lists_point_at_the_rest()
	{
		mapblocklist list = new mapblocklist();
		list.decorate = new List<mapdecorate>();
		list.data = new List<mapblockelement> {
			new mapblockelement { index = 0, front = 1, end = 3, route = 1 },
			new mapblockelement { index = -1, front = 1, end = 1 },
			new mapblockelement { index = 2, front = 2, end = 3, route = 1 },
		};
		list.init(1);

		// The entry with index -1 is dropped, leaving 2. The lookup for end 3 gives 1 and 0,
		// positions in the pruned list rather than the index values 0 and 2.
		Assert.Equal(2, list.data.Count);
		Assert.Equal(new ArrayList { 1, 0 }, list.getReverseBlockIndexList(3));
	}

	[Fact]
	public void all_clear_climbs_half_again_as_fast()
	{
		Assert.Equal(100, levels.getSpeed(0, false));
		Assert.Equal(150, levels.getSpeed(0, true));
	}

	[Fact]
	public void a_resumed_run_takes_the_difficulty_of_its_distance_strictly_past_each_step()
	{
		// Distances 600, 601 and 4001 give difficulties 0, 1 and 4, so a step counts only once the
		// distance is strictly past it.
		foreach(var step in new[] { new { dist = 600.0, level = 0 }, new { dist = 601.0, level = 1 }, new { dist = 4001.0, level = 4 } }) {
			host.begin(m_dir);
			gamemanager.m_pastDist = step.dist;
			run(9000);
			Assert.Equal(step.level, gamemanager.m_difficulty);
		}
	}

	[Fact]
	public void the_level_table_splits_into_barricades_map_holes_and_enemies()
	{
		List<ArrayList> enemies = null;
		List<ArrayList> maps = null;
		gamemanager.createLevelTable(levelelements.enemy, ref enemies);
		gamemanager.createLevelTable(levelelements.map, ref maps);

		// Enemy level 0 is empty, level 2 holds 1 and level 9 holds 2 and 3; map level 9 also
		// holds 2 and 3.
		Assert.Empty(enemies[0]);
		Assert.Equal(new ArrayList { 1 }, enemies[2]);
		Assert.Equal(new ArrayList { 2, 3 }, enemies[9]);
		Assert.Equal(new ArrayList { 2, 3 }, maps[9]);
		// At difficulty 0 a branch is allowed and a barricade map is not, and at difficulty 1 this
		// is reversed.
		gamemanager.m_difficulty = 0;
		Assert.True(gamemanager.checkLevelTable(levelobject.branch));
		Assert.False(gamemanager.checkLevelTable(levelobject.barricademap));
		gamemanager.m_difficulty = 1;
		Assert.False(gamemanager.checkLevelTable(levelobject.branch));
		Assert.True(gamemanager.checkLevelTable(levelobject.barricademap));
	}

	[Fact]
	public void the_start_info_packs_block_and_environment_into_one_number()
	{
		gamesetting setting = new gamesetting();
		setting.setstartinfo(5, 2);
		int block = 0;
		int env = 0;
		setting.getstartinfo(ref block, ref env);

		// The block goes in the low 16 bits and the environment above them: 2 << 16 | 5 is
		// 0x20005.
		Assert.Equal(0x20005, setting.startinfo);
		Assert.Equal(5, block);
		Assert.Equal(2, env);
	}

	[Fact]
	public void the_stage_environment_moves_on_every_seven_floors_and_the_top_has_its_own()
	{
		host.open("title");
		host.frames(1);
		// Six environment prefabs are loaded with a stageenvironment added, and the instances made
		// end up as children of "lights".
		Transform lights = host.make("lights").transform;
		for(int i = 0; i < 6; i++) {
			string name = string.Format("stageenv{0:D2}", i);
			host.prefab("Prefabs/game/stageenv/" + name).AddComponent<stageenvironment>();
		}
		gamesetting setting = scenemanager.readrecord().m_gamesetting;
		scenemanager.readrecord().m_bookkeeping.setValue((int)bookkeepingid.maxfloor, 7);

		// Each call adds one instance: stageenv02 twice for max floor 7, stageenv05 once start
		// info environment 3 is set, and stageenv04 for max floor 771.
		gamemanager.setStageEnvironment(-1);
		gamemanager.setStageEnvironment(-1);
		setting.setstartinfo(0, 3);
		gamemanager.setStageEnvironment(-1);
		scenemanager.readrecord().m_bookkeeping.setValue((int)bookkeepingid.maxfloor, 771);
		gamemanager.setStageEnvironment(-1);

		string[] made = new string[lights.childCount];
		for(int i = 0; i < made.Length; i++) {
			made[i] = lights.GetChild(i).name;
		}
		Assert.Equal(new[] { "stageenv02(Clone)", "stageenv02(Clone)", "stageenv05(Clone)", "stageenv04(Clone)" }, made);
	}
}
