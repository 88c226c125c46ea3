/*
 * Holds the player's VIP level, starting at 0, and the day of the last daily reward. Awake sets
 * the static instance, loads Config/VipLevel, runs analyzeData on each entry and sorts the
 * entries. Entries are found by level number, so level plus one gives the next price and show
 * data. The daily reward adds the current level's items through ItemManager and stores today for
 * isTodayCanGetDailyReward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VipManager : MonoBehaviour
{
	[Serializable]
	public class VipLevelTable
	{
		public List<VipLevelMessage> levels;
	}

	private List<VipLevelMessage> levels;
	private int vipLevel;
	private DateTime lastRewardDay;

	private static VipManager _instance;

	private VipLevelMessage getLevelMessage(int level)
	{
		return levels.Find(message => message.level == level);
	}

	public int getVipLevel()
	{
		return vipLevel;
	}

	public int getVIPLevelNumber()
	{
		return levels.Count;
	}

	public bool hasNextLevel()
	{
		// Levels count from 0 up to the table size, so with 3 entries hasNextLevel holds at 0, 1
		// and 2, and GetRemainLevel gives 3, 2 and 1.
		return vipLevel < levels.Count;
	}

	public int GetRemainLevel()
	{
		return levels.Count - vipLevel;
	}

	public void levelUp()
	{
		vipLevel++;
	}

	public void OnVIPLevelUp()
	{
		UIManager.instance.showAlertTip("恭喜您成为" + getLevelMessage(vipLevel).name);
	}

	public bool isTodayCanGetDailyReward()
	{
		return lastRewardDay != VipHelp.getToday();
	}

	public List<Item> getDailyReward()
	{
		List<Item> items = getLevelMessage(vipLevel).getVipProps();
		foreach (Item item in items)
			ItemManager.instance.AddItem(item);
		lastRewardDay = VipHelp.getToday();
		return items;
	}

	public VIPPanelShowMessage getVIPShowMessage(int level)
	{
		VipLevelMessage message = getLevelMessage(level);
		return message == null ? null : new VIPPanelShowMessage(message);
	}

	public int GetVipUpgradePrice()
	{
		return getLevelMessage(vipLevel + 1).price;
	}

	public bool ShowValidateUI()
	{
		return PayConfigManager.getPayConfig(GetVipUpgradePrice()).priceInMoney > 0;
	}

	public GameObject GetModelById(int id)
	{
		return Instantiate(Resources.Load<GameObject>("Model/" + id));
	}

	public void PlayUISelect(GameObject model)
	{
		model.SendMessage("PlayUISelect", SendMessageOptions.DontRequireReceiver);
	}

	void Awake()
	{
		_instance = this;
		levels = JsonUtility.FromJson<VipLevelTable>(Resources.Load<TextAsset>("Config/VipLevel").text).levels;
		foreach (VipLevelMessage message in levels)
			message.analyzeData();
		levels.Sort();
	}

	public static VipManager instance
	{
		get { return _instance; }
	}
}
