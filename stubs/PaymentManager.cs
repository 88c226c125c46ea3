// Stand-in for the billing service: it answers unpaid; only a test sets paid, and then the bought item is given.
using System;
using UnityEngine;

public class PaymentManager : MonoBehaviour
{
	public bool paid;

	private static PaymentManager _instance;

	public void StartBuyItem(int payId, ItemID itemId, int count, Action<bool, int, int> callback)
	{
		if (paid)
			ItemManager.instance.AddItem(ItemManager.instance.CloneItem((int)itemId, count));
		callback(paid, (int)itemId, count);
	}

	void Awake()
	{
		_instance = this;
	}

	public static PaymentManager instance
	{
		get { return _instance; }
	}
}
