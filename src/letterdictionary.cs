/*
 * Serializable data shapes: each entry pairs an integer index with a text string, and the
 * dictionary holds these entries in a list.
 */
using UnityEngine;

using System.Collections.Generic;

//-------------------------------------------------------------
// 説明：手紙の文字パターン
//-------------------------------------------------------------
[System.Serializable]
public class letterdata
{
	public int index;
	public string text;
}

//-------------------------------------------------------------
// 説明：手紙の文字データリスト
//-------------------------------------------------------------
[System.Serializable]
public class letterdictionary
{
	public List<letterdata> data; // 辞書データ
}
