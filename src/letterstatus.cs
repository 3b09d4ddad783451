/*
 * Tracks 120 letters as integers in a serializable array, where 0 means not held, 1 counts as new,
 * and any positive value counts as held. get and set convert to and from letterstatusid, and add
 * hands out a free slot and returns its index or -1.
 */
using UnityEngine;

//-------------------------------------------------------------
// 説明：手紙状況
//-------------------------------------------------------------

//-------------------------------------------------------------
// 説明：手紙の状況リスト
//-------------------------------------------------------------
[System.Serializable]
public class letterstatus
{
	public const int lettermax = 120;//手紙の数

	public int[] status;//手紙の状況の配列

	public letterstatus ()
	{
		init ();
	}

	//-------------------------------------------------------------
	// 説明：初期化
	//-------------------------------------------------------------
	public void init ()
	{
		status = new int[lettermax];
		for (int i = 0; i < lettermax; i++) {
			status [i] = 0;
		}
	}

	public letterstatusid get (int no)
	{
		return (letterstatusid)status [no];	
	}

	public void set (int no, letterstatusid lid)
	{
		status [no] = (int)lid;	
	}

	//-------------------------------------------------------------
	// 説明：新しい手紙を持っているかを調べる
	//-------------------------------------------------------------
	public bool checkNewLetter ()
	{
		for (int i = 0; i < status.Length; i++) {
			if (status [i] == 1) {
				return true;
			}
		}
		return false;
	}

	//-------------------------------------------------------------
	// 説明：所持する手紙を追加
	//-------------------------------------------------------------
	public int add (int no = -1)
	{
		// Without an argument, the lowest free slot is taken, so letters are granted in index
		// order; when none is free, -1 is returned.
		if (no < 0) {
			// ランダムで貰える
			for (int i = 0; i < status.Length; i++) {
				if (status [i] == 0) {
					status [i] = 1;
					no = i;
					break;
				}
			}
		} else if (no >= 0 && no < status.Length) {
			// 指定で貰える
			int sno = no;
			no = -1;	// まずは-1にして
			for (int i = 0; i < status.Length; i++) {
				// 先頭から順に配置を調べる
				if (status [i] == 0) {
					// This keeps the last free slot seen up to and including sno, so sno 5 with
					// slots 2 and 4 free and slot 5 taken gives 4.
					no = i;
				}
				if (i == sno) {
					break;
				}
			}
			// Only the last free slot up to the given index is given.
			if (no >= 0) {
				status [no] = 1;
			}
		}
		// An index at or beyond lettermax changes nothing and is returned as given.
		return no;
	}

	//-------------------------------------------------------------
	// 説明：持っている手紙の数を取得(既読でも未読でも持っていれば数える)
	//-------------------------------------------------------------
	public int getOwnnum ()
	{
		int num = 0;
		for (int no = 0; no < status.Length; no++) {
			if (status [no] > 0) {
				num++;
			}
		}
		return num;
	}
}
