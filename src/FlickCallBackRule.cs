/*
 * Serializable pair of an integer degree value and a callback name string.
 */
using System;
using UnityEngine;

[Serializable]
public class FlickCallBackRule {
	public int deg;
	public string callbackName;
}
