/*
 * Configures a yes/no dialog: a callback per choice and on close, button labels, interactivity and
 * position.
 */
using UnityEngine;

public class yesnoconfig {

	public delegate bool yesnoCallbackFunc();

	public yesnoCallbackFunc yesfunc;
	public yesnoCallbackFunc nofunc;
	public yesnoCallbackFunc onCloseFunc;

	public string yestext = "はい";
	public string notext = "いいえ";

	public bool interactive_yes = true;
	public bool interactive_no = true;

	public Vector2 pos = Vector2.zero;
}
