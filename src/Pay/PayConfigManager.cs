/*
 * Looks up price entries by id in Config/PayConfig, loaded on the first lookup and then cached in
 * a static list; an unknown id gives null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PayConfig
{
	public int id;
	public float priceInMoney;
	public int priceInCoin;
}

public class PayConfigManager
{
	[Serializable]
	public class PayConfigTable
	{
		public List<PayConfig> configs;
	}

	private static List<PayConfig> configs;

	public static PayConfig getPayConfig(int id)
	{
		if (configs == null)
			configs = JsonUtility.FromJson<PayConfigTable>(Resources.Load<TextAsset>("Config/PayConfig").text).configs;
		return configs.Find(config => config.id == id);
	}
}
