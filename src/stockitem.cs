/*
 * Serializable per-item counts indexed by stockitemid, each capped at a limit taken from other
 * stockitemid entries. setValue and addValue store the capped value and return it; checkOverflow
 * reports whether an addition would pass the cap.
 */
using UnityEngine;
using System;

[Serializable]
public class stockitem
{
	public int[] itemnun;

	public stockitem ()
	{
		itemnun = new int[(int)stockitemid.max];
		for (int i = 0; i < (int)stockitemid.max; i++) {
			itemnun [i] = 0;
		}
	}

	public int getValue(stockitemid sid){
		return(itemnun[(int)sid]);
	}
	
	public int setValue(stockitemid sid,int value){
		int max = getMaxValue(sid);
		// E.g. cap 99 and value 120 stores 99; values at or below the cap, negatives included, are
		// kept.
		itemnun[(int)sid] = (max < value) ? max : value;
		return(itemnun[(int)sid]);
	}

	public int addValue(stockitemid sid,int value){
		return( setValue(sid,itemnun[(int)sid]+value) );
	}

	public int getMaxValue(stockitemid sid){
		switch(sid){
		case stockitemid.coin:
			return((int)stockitemid.coinownmax);
		case stockitemid.mana:
			return((int)stockitemid.manaownmax);
		case stockitemid.egg:
			return((int)stockitemid.eggownmax);
		default:
			return((int)stockitemid.helperownmax);
		}
	}

	public bool checkOverflow(stockitemid sid,int addval){
		return( (itemnun[(int)sid]+addval) > getMaxValue(sid) );
	}
}
