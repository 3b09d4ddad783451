/*
 * Serializable holder of two counts, partsnum and completenum, with no behaviour of its own.
 */
using UnityEngine;

//-------------------------------------------------------------
// 説明：石版関連
//-------------------------------------------------------------
[System.Serializable]
public class lithhographdata
{
	public int partsnum;
	public int completenum;
}
