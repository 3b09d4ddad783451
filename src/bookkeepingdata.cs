using System;

/// <summary>
/// The records, one slot per bookkeepingid; saved with the rest of savedata.
/// </summary>
[Serializable]
public class bookkeepingdata
{
	public long[] value;

	public bookkeepingdata()
	{
		value = new long[(int)bookkeepingid.max];
	}

	public long getValue(int id)
	{
		return value[id];
	}

	public void setValue(int id, long val)
	{
		value[id] = val;
	}

	public void addValue(int id, long val)
	{
		value[id] += val;
	}
}
