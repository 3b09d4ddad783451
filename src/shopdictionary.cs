/*
 * Serializable container for a list of shopdata shop records.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class shopdictionary
{
	public List<shopdata> data;
}
