/*
 * Drives the built scene as a player would, then reads labels and sprites by path under UI Root.
 * Each test opens panels, sends button messages through UIManager and advances the stub engine in
 * 0.05 s ticks. The cases cover a level entry's parsing, a new player's view, upgrades paid in
 * coins and in money, the daily reward, the purchase panel, the top level and the countdown.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

public class VipTests
{
	/// <summary>
	/// xUnit creates a class instance per test, so each test loads a new scene whose managers
	/// replace the static instances, starting at level 0 with no coins.
	/// </summary>
	private GameObject root = Scene.Load();

	private static void Run(float seconds)
	{
		for (float time = 0; time < seconds; time += 0.05f)
			Engine.Tick(0.05f);
	}

	/// <summary>
	/// Running 0.1 s after the message lets the Update calls and coroutines due by then finish
	/// before the test reads the result.
	/// </summary>
	private static void Click(string panel, string method)
	{
		UIManager.instance.GetPanel(panel).SendMessage(method, SendMessageOptions.RequireReceiver);
		Run(0.1f);
	}

	private GameObject Find(string path)
	{
		return root.transform.Find(path).gameObject;
	}

	private string Text(string path)
	{
		UILabel label = Find(path).GetComponent<UILabel>();
		return label != null ? label.text : Find(path).GetComponent<UISprite>().spriteName;
	}

	[Fact]
	public void LevelTableIsReadAsTheGameReadsIt()
	{
		// Daily props are comma-separated id_count pairs, so 3_2 gives item_magnet with count 2.
		// Show attributes split on '#', and act attributes 0_5, 1_6 and 2_7 give coin, score and
		// prop time bonuses of 5, 6 and 7.
		VipLevelMessage second = new VipLevelMessage { level = 2, time = 30, Daily_Props_Str = "1_500,3_2", Act_Attributes_Str = "0_5,1_6,2_7", Show_Attributes_Str = "a#b" };
		VipLevelMessage first = new VipLevelMessage { level = 1, Daily_Props_Str = "4_1", Act_Attributes_Str = "2_9", Show_Attributes_Str = "c" };
		second.analyzeData();
		first.analyzeData();
		Assert.Equal("item_magnet", second.getVipProps()[1].spriteName);
		Assert.Equal(2, second.getVipProps()[1].Count);
		Assert.Equal(new[] { "a", "b" }, second.getVipShowAttrs());
		Assert.Equal("5 6 7", second.getCoinAdd() + " " + second.getScoreAdd() + " " + second.getPropTimeAdd());
		Assert.Equal("30天", new VIPPanelShowMessage(second).time);
		Assert.Equal("终身", new VIPPanelShowMessage(first).time);
		List<VipLevelMessage> levels = new List<VipLevelMessage> { second, first };
		levels.Sort();
		Assert.Same(first, levels[0]);
	}

	[Fact]
	public void NewPlayerSeesLevelOne()
	{
		UI_VIPShowPanel.Show();
		Run(0.1f);
		Transform grid = Find("VIPShowPanel/dailyRewardGrid").transform;
		Assert.Equal(2, grid.childCount);
		Assert.Equal("item_magnet", grid.GetChild(1).GetComponent<UISprite>().spriteName);
		Assert.Equal("X1", grid.GetChild(1).Find("Number").GetComponent<UILabel>().text);
		Assert.Equal("经验加成5%", Text("VIPShowPanel/vipAttribute3/description"));
		Assert.False(Find("VIPShowPanel/vipAttribute4").activeSelf);
		Assert.Equal("白银VIP", Text("VIPShowPanel/vipName"));
		Assert.Equal("3000金币", Text("VIPShowPanel/upgradePrice"));
		Assert.Equal("3", Text("VIPShowPanel/remianLevel/remainLevelLabel"));
		Assert.True(Find("VIPShowPanel/remianLevel").activeSelf);
		// The static channel is set only for this Show call and restored at once so it cannot
		// carry into later tests.
		GameDataManager.currentChannel = GameChannel.GOOGLE_PLAY;
		UI_VIPShowPanel.Show(500);
		GameDataManager.currentChannel = GameChannel.DEFAULT;
		Run(0.1f);
		Assert.Equal(2, grid.childCount);
		Assert.False(Find("VIPShowPanel/remianLevel").activeSelf);
	}

	[Fact]
	public void UpgradeWithCoins()
	{
		UI_VIPShowPanel.Show();
		Click("VIPShowPanel", "OnGetRewardButton");
		Assert.Equal(0, VipManager.instance.getVipLevel());
		Assert.False(Find("AlertTip").activeSelf);
		// With 3500 coins the level 1 upgrade takes 3000, leaving 500; the first click, with no
		// coins, changed nothing.
		ItemManager.instance.AddItem(ItemManager.instance.CloneItem((int)ItemID.COIN, 3500));
		Click("VIPShowPanel", "OnGetRewardButton");
		Assert.Equal(1, VipManager.instance.getVipLevel());
		Assert.Equal(500, ItemManager.instance.GetCount(ItemID.COIN));
		Assert.Equal("恭喜您成为白银VIP", Text("AlertTip"));
	}

	[Fact]
	public void UpgradeWithMoney()
	{
		// Level 1 with today's reward taken, so the button buys level 2, priced in money; the stub
		// payment fails until paid is set.
		VipManager.instance.levelUp();
		VipManager.instance.getDailyReward();
		UI_VIPShowPanel.Show();
		Click("VIPShowPanel", "OnGetRewardButton");
		Assert.Equal("购买VIP失败！", Text("AlertTip"));
		Assert.Equal(1, VipManager.instance.getVipLevel());
		PaymentManager.instance.paid = true;
		Click("VIPShowPanel", "OnGetRewardButton");
		Assert.Equal(2, VipManager.instance.getVipLevel());
	}

	[Fact]
	public void ClaimTodaysReward()
	{
		VipManager.instance.levelUp();
		UI_VIPShowPanel.Show();
		Assert.Equal("领取", Text("VIPShowPanel/btnLabel"));
		Click("VIPShowPanel", "OnGetRewardButton");
		// The 500 coins come from level 1's daily reward; a second claim must change neither the
		// label nor the count.
		Run(1);
		Assert.Equal(500, ItemManager.instance.GetCount(ItemID.COIN));
		Assert.Equal("黄金VIP", Text("VIPShowPanel/vipName"));
		Assert.Equal("6元购买", Text("VIPShowPanel/btnLabel"));
		Assert.Equal("6元", Text("VIPShowPanel/upgradePrice"));
		UI_VIPShowPanel.instance.getTodayVIPReward();
		Assert.Equal("已领取", Text("VIPShowPanel/btnLabel"));
		Assert.Equal(500, ItemManager.instance.GetCount(ItemID.COIN));
	}

	[Fact]
	public void PurchasePanel()
	{
		Scene.OpenPurchasePanel();
		Assert.Equal("vip_name_1", Text("VIPPurchasePanel/title"));
		Assert.Equal("vip_icon_1", Text("VIPPurchasePanel/levelIcon"));
		Assert.Equal("现在升级为白银VIP即可领取专属大礼", Text("VIPPurchasePanel/message"));
		Click("VIPPurchasePanel", "OnClickPurchaseVIPButton");
		Assert.Equal("购买VIP失败！", Text("AlertTip"));
		UI_VIPShowPanel.Show();
		PaymentManager.instance.paid = true;
		Click("VIPPurchasePanel", "OnClickPurchaseVIPButton");
		Assert.Equal(1, VipManager.instance.getVipLevel());
		Assert.False(Find("VIPPurchasePanel").activeSelf);
		Assert.Equal("vip_icon_1", Text("VIPShowPanel/NormalLevelPanel/leftButton/VIPLabel"));
		Scene.OpenPurchasePanel();
		Click("VIPPurchasePanel", "OnClose");
		Assert.False(Find("VIPPurchasePanel").activeSelf);
	}

	[Fact]
	public void TopLevel()
	{
		for (int i = 0; i < 3; i++)
			VipManager.instance.levelUp();
		UI_VIPShowPanel.Show();
		Assert.True(Find("VIPShowPanel/FinalLevelPanel").activeSelf);
		Assert.False(Find("VIPShowPanel/NormalLevelPanel").activeSelf);
		Assert.Equal("vip_icon_3", Text("VIPShowPanel/FinalLevelPanel/VIPButton/VIPLabel"));
		Click("VIPShowPanel", "OnGetRewardButton");
		Run(2);
		Assert.Equal("已领取", Text("VIPShowPanel/btnLabel"));
	}

	[Fact]
	public void CountdownRunsWithFrames()
	{
		UI_VIPShowPanel.Show();
		Run(0.05f);
		string first = Text("VIPShowPanel/timeLabel");
		// The sleep and the extra frame separate the two readings, and the later text must sort
		// lower in ordinal order.
		Thread.Sleep(50);
		Run(0.05f);
		Assert.InRange(first, "59:50:00", "60:00:00");
		Assert.True(string.CompareOrdinal(Text("VIPShowPanel/timeLabel"), first) < 0);
	}
}
