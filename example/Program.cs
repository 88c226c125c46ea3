/*
 * Runs a console driver for the VIP panels. It builds the scene and adds the coin count given as
 * the first argument. It then runs one command per input line: vip with an optional number,
 * purchase, wait with seconds, or a panel name and a method to send it. After each command it
 * advances the engine and prints the labels and sprites under active objects, then the VIP level
 * and coin count.
 */
using System;
using UnityEngine;

public static class Program
{
	private const float Frame = 0.05f;

	public static void Main(string[] args)
	{
		GameObject root = Scene.Load();
		if (args.Length > 0)
			ItemManager.instance.AddItem(ItemManager.instance.CloneItem((int)ItemID.COIN, int.Parse(args[0])));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			// Each command advances the engine about 0.15 s in 0.05 s ticks, unless wait sets
			// another span.
			float seconds = 3 * Frame;
			try
			{
				if (words[0] == "vip" && words.Length > 1)
					UI_VIPShowPanel.Show(int.Parse(words[1]));
				else if (words[0] == "vip")
					UI_VIPShowPanel.Show();
				else if (words[0] == "purchase" && !Scene.OpenPurchasePanel())
					Console.WriteLine("There is no next VIP level to purchase.");
				else if (words[0] == "wait")
					seconds = float.Parse(words[1]);
				else if (words[0] != "purchase")
					UIManager.instance.GetPanel(words[0]).SendMessage(words[1], SendMessageOptions.RequireReceiver);
			}
			catch (Exception e)
			{
				Console.WriteLine("Cannot do \"" + line + "\": " + e.Message);
			}
			for (float time = 0; time < seconds; time += Frame)
				Engine.Tick(Frame);
			Print(root.transform, "");
			Console.WriteLine("VIP level " + VipManager.instance.getVipLevel() + ", coins " + ItemManager.instance.GetCount(ItemID.COIN));
		}
	}

	private static void Print(Transform parent, string path)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			GameObject child = parent.GetChild(i).gameObject;
			if (!child.activeSelf)
				continue;
			string childPath = path + "/" + child.name;
			if (child.GetComponent<UILabel>() != null)
				Console.WriteLine(childPath + ": " + child.GetComponent<UILabel>().text);
			if (child.GetComponent<UISprite>() != null)
				Console.WriteLine(childPath + ": " + child.GetComponent<UISprite>().spriteName);
			Print(child.transform, childPath);
		}
	}
}
