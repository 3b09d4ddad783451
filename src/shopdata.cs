using UnityEngine;
using System;

/// <summary>
/// One shop item as read from the "shop" XML. A storeid starting with "notpurch" marks an item
/// bought with coins; any other is the store's id for a purchase.
/// </summary>
[Serializable]
public class shopdata
{
	public string name;
	public string info;
	public string storeid;
	public int coin;
	public int item;	// stockitemid
	public int num;		// set size

	/// <summary>
	/// The icon is named after the store id.
	/// </summary>
	public Sprite getIconSprite()
	{
		return Resources.Load<Sprite>("Sprites/shop/" + storeid);
	}

	/// <summary>
	/// The shop scene's object, which answers confirmStart.
	/// </summary>
	public GameObject getRoot()
	{
		return GameObject.Find("game");
	}
}
