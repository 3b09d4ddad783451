/*
 * Looks up a display name by casting the characterid to an array index.
 */
using UnityEngine;

static class characteridExt
{
	public static string name(this characterid id) {
		string[] s = {"カワズさん","タロー","トンボ"};
		return s[(int)id];
	}
}
