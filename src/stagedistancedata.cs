/*
 * Serializable holder for a single long distance value.
 */
using System;

[Serializable]
public class stagedistancedata {
	public long dist;
};
