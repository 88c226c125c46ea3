/*
 * Logs a payment intent as one debug line; each enum here has one value.
 */
using UnityEngine;

public enum PayReason
{
	THREE_SHOP
}

public enum PayPos
{
	VIP_PURCHASEPANNEL
}

public class LogSender
{
	public static void SaveIntentPayInfo(PayReason reason, ItemID itemId, int count, int payId, PayPos pos)
	{
		Debug.Log("pay intent: " + reason + " " + itemId + " x" + count + " pay " + payId + " at " + pos);
	}
}
