/*
 * Holds two XML-loaded tables and answers lookups on them: which floor a travelled distance
 * reaches, where a floor starts, and which level an experience total reaches. In stagedistance
 * each entry's dist ends a stage and the previous entry's dist starts it. Every stage is cut into
 * FLOORNUM equal floors, so a floor index is stage * FLOORNUM plus the floor within that stage.
 * gametable loads both tables when it is constructed, and isLoad checks that both came back
 * non-null.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using static utility;

[System.Serializable()]
public class stagedistance{
	public const int FLOORNUM = 7;
	public List<stagedistancedata> data;

	public stagedistance()
	{
	}

	/// <summary>
	/// Walks the stages, adding FLOORNUM for each stage already passed, then counts whole floor
	/// widths inside the current stage. With ends 700 and 1400 and dist 900: index becomes 7, width
	/// 100, gap 200; one width fits below 200, so the result is 8. A distance at or past the last
	/// end gives data.Count * FLOORNUM.
	/// </summary>
	public int getFloor(double dist)
	{
		int result = 0;
		int index = 0;
		long prevFloorDist = 0;
		long floorDist = 0;

		if((long)dist < data[data.Count-1].dist){
			foreach(var val in data){
				if(val.dist < dist){
					index += FLOORNUM;
					prevFloorDist = val.dist;
					result++;
				}else{
					// Floor width is the stage span split evenly, as in getFloorDistance.
					floorDist = (val.dist - prevFloorDist) / FLOORNUM;
					long gap = (long)(dist - prevFloorDist);
					for(int i=0;i<FLOORNUM;i++){
						if((1+i) * floorDist < gap){
							index++;
						}else{
							return index;
						}
					}
				}
			}
		}else{
			index = data.Count * FLOORNUM;
		}
		return index;
	}

	public int getStage(int floor)
	{
		return floor / FLOORNUM;
	}

	public int getStageMax()
	{
		return data.Count - 1;
	}

	/// <summary>
	/// With ends 700 and 1400, floor 9 is stage 1 and floor 2 within it, so the result is 700 + 2 *
	/// 100 = 900; integer division drops any remainder of the stage length.
	/// </summary>
	public long getFloorDistance(int floor)
	{
		long dist = 0;
		int stage = floor / FLOORNUM;
		int addfloor = floor % FLOORNUM;

		if(stage > 0){
			dist = data[stage-1].dist;
		}
		long floordist = (data[stage].dist - dist) / FLOORNUM;
		dist += (floordist * addfloor);

		return dist;
	}

	/// <summary>
	/// Moves forward from curfloor's stage while dist has reached that stage's end, stopping at the
	/// last stage, then recounts the floors inside it. A curfloor already at the cap returns the
	/// cap.
	/// </summary>
	public int checkFloor(int curfloor, double dist)
	{
		int stage = getStage(curfloor);
		int max = getStageMax();
		int nextfloor = (max+1) * FLOORNUM;
		if(nextfloor > curfloor){
			while(max > stage && data[stage].dist <= dist){
				stage++;
			}
			long pdist = (stage > 0)? data[stage-1].dist: 0;
			long floordist = (data[stage].dist - pdist) / FLOORNUM;
			long gap = (long)(dist - pdist);
			curfloor = stage * FLOORNUM;
			for(int i=0;i<FLOORNUM;i++){
				if((1 + i) * floordist < gap){
					curfloor++;
				}
			}
		}else{
			curfloor = nextfloor;
		}

		return curfloor;
	}
}

[System.Serializable()]
public class playerleveldata{
	public long exp;
	public int speed;
	public int adddist;

	public playerleveldata()
	{
	}
}

[System.Serializable()]
public class playerlevel{
	public List<playerleveldata> data;

	public playerlevel()
	{
	}

	public int getMaxLevel()
	{
		return data.Count;
	}

	public int getSpeed(int level, bool isAllClear)
	{
		int speed = data[level].speed;
		if(isAllClear){
			speed = (int)(speed * 1.5f);
		}

		return speed;
	}

	/// <summary>
	/// Returns the highest level whose next threshold is still above exp, or the last level once
	/// every threshold is reached; near the end of the table the level is left unchanged.
	/// </summary>
	public int check(int curlevel, long exp)
	{
		if(curlevel < data.Count-2){
			for(int i=curlevel;i<getMaxLevel();i++){
				if(i+1 == getMaxLevel() || data[i+1].exp > exp){
					return i;
				}
			}
		}

		return curlevel;
	}
}

public class gametable {
	public playerlevel		m_level;
	public stagedistance	m_stagedist;

	public gametable()
	{
		load();
	}

	public void load()
	{
		m_level = XmlUtil.Deserialize<playerlevel>("playerlevel");
		m_stagedist = XmlUtil.Deserialize<stagedistance>("stagedistance");
	}

	public bool isLoad()
	{
		return (m_level != null && m_stagedist != null);
	}
}
