/*
 * Defines the item record read from JSON tables, and two item ids.
 */
using System;

[Serializable]
public class Item
{
	public int id;
	public string spriteName;
	public int Count;
}

public enum ItemID
{
	COIN = 1,
	VIP = 2
}
