/*
 * Keeps the player's item counts in a dictionary keyed by id, starting empty, so an id never added
 * counts as zero. Awake sets the static instance and loads the item table from Config/Item.
 * CloneItem takes a table entry's sprite name with a new count, and an id missing from the table
 * throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : MonoBehaviour
{
	[Serializable]
	public class ItemTable
	{
		public List<Item> items;
	}

	private List<Item> items;
	private Dictionary<int, int> counts = new Dictionary<int, int>();

	private static ItemManager _instance;

	public Item CloneItem(int id, int count)
	{
		Item item = items.Find(temItem => temItem.id == id);
		return new Item { id = id, spriteName = item.spriteName, Count = count };
	}

	public bool UseItem(ItemID id, int count)
	{
		if (GetCount(id) < count)
			return false;
		counts[(int)id] = GetCount(id) - count;
		return true;
	}

	public void AddItem(Item item)
	{
		counts[item.id] = GetCount((ItemID)item.id) + item.Count;
	}

	public int GetCount(ItemID id)
	{
		int count;
		counts.TryGetValue((int)id, out count);
		return count;
	}

	void Awake()
	{
		_instance = this;
		items = JsonUtility.FromJson<ItemTable>(Resources.Load<TextAsset>("Config/Item").text).items;
	}

	public static ItemManager instance
	{
		get { return _instance; }
	}
}
