/*
 * Static helpers that parse VIP configuration strings into items or text lines, and return today's
 * local date.
 */
using System;
using System.Collections.Generic;

public class VipHelp
{
	public static List<Item> changeStringToItems(string str)
	{
		List<Item> items = new List<Item>();
		// Expects comma-separated id_count pairs; for example, "3_10,5_2" gives two items. An
		// empty or malformed entry makes int.Parse throw.
		string[] temStringList = str.Split(',');

		foreach (string temItemString in temStringList)
		{
			string[] temItemArray = temItemString.Split('_');
			Item temItem = ItemManager.instance.CloneItem(int.Parse(temItemArray[0]), int.Parse(temItemArray[1]));
			items.Add(temItem);
		}

		return items;
	}

	public static List<string> changeStringToStrings(string str)
	{
		List<string> stringList = new List<string>();
		// Lines are separated by '#', and an empty input yields one empty line.
		stringList.AddRange(str.Split('#'));
		return stringList;
	}

	public static DateTime getToday()
	{
		DateTime temNow = DateTime.Now;
		// Returns midnight at the start of the local current day.
		return new DateTime(temNow.Year, temNow.Month, temNow.Day);
	}
}
