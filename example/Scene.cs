/*
 * Builds, by name, the object tree the VIP panels read. Three managers go on one object, then a UI
 * Root on the UI layer holds a hidden alert label and hidden show and purchase panels with their
 * labels, sprites and buttons. Child makes a named object under a parent on the parent's layer,
 * and Add and Button build on it. OpenPurchasePanel later fills and shows the purchase panel for
 * the level after the current one.
 */
using System;
using UnityEngine;

public static class Scene
{
	public static GameObject Load()
	{
		// The managers come first because their Awake calls set the static instances and load the
		// level table that the row count below reads through VipManager.instance.
		GameObject managers = new GameObject("Managers");
		managers.AddComponent<ItemManager>();
		managers.AddComponent<VipManager>();
		managers.AddComponent<PaymentManager>();

		GameObject root = new GameObject("UI Root") { layer = LayerMask.NameToLayer("UI") };
		UIManager ui = root.AddComponent<UIManager>();
		ui.alertTip = Add<UILabel>(root, "AlertTip");
		ui.alertTip.gameObject.SetActive(false);

		GameObject show = Child(root, UI_VIPShowPanel.Name);
		show.SetActive(false);
		UI_VIPShowPanel panel = show.AddComponent<UI_VIPShowPanel>();
		// The reward prefab has no parent, so it stays outside UI Root and Print never lists it.
		panel.Reward_Item_Prefab = new GameObject("RewardItem");
		panel.Reward_Item_Prefab.AddComponent<UISprite>();
		panel.Reward_Item_Prefab.AddComponent<TweenPosition>();
		panel.Reward_Item_Prefab.AddComponent<TweenAlpha>();
		Add<UILabel>(panel.Reward_Item_Prefab, "Number");
		panel.FinalLevelPanel = Child(show, "FinalLevelPanel").transform;
		Button(panel.FinalLevelPanel.gameObject, "VIPButton");
		GameObject normal = Child(show, "NormalLevelPanel");
		panel.NormalLevelPanel = normal.transform;
		panel.LeftBackPanel = Child(normal, "LeftBackPanel").transform;
		panel.RightBackPanel = Child(normal, "RightBackPanel").transform;
		panel.leftButton = Button(normal, "leftButton");
		panel.rightButton = Button(normal, "rightButton");
		panel.rightButton.gameObject.AddComponent<TweenScale>();
		panel.rolePos = Child(show, "rolePos").transform;
		panel.vipName = Add<UILabel>(show, "vipName");
		panel.btnLabel = Add<UILabel>(show, "btnLabel");
		panel.timeLabel = Add<UILabel>(show, "timeLabel");
		panel.remianLevel = Child(show, "remianLevel");
		panel.remainLevelLabel = Add<UILabel>(panel.remianLevel, "remainLevelLabel");
		panel.dailyRewardGrid = Add<UIGrid>(show, "dailyRewardGrid");
		// One vipAttribute row is made for each line of the longest show list of any level, e.g.
		// lists of 2, 4 and 3 lines give vipAttribute1 to vipAttribute4. Every level from 1 to the
		// level count must be in the table, since a missing one yields null here.
		int rows = 0;
		for (int level = 1; level <= VipManager.instance.getVIPLevelNumber(); level++)
			rows = Math.Max(rows, VipManager.instance.getVIPShowMessage(level).showMessages.Count);
		panel.vipAttributes = new GameObject[rows];
		for (int i = 0; i < rows; i++)
		{
			panel.vipAttributes[i] = Child(show, "vipAttribute" + (i + 1));
			Add<UILabel>(panel.vipAttributes[i], "index");
			Add<UILabel>(panel.vipAttributes[i], "description");
		}
		panel.luckBtn = Child(show, "luckBtn");
		panel.upgradePrice = Add<UIPayLabel>(show, "upgradePrice");

		GameObject purchase = Child(root, UI_VIPPurchasePanel.Name);
		purchase.SetActive(false);
		UI_VIPPurchasePanel purchasePanel = purchase.AddComponent<UI_VIPPurchasePanel>();
		purchasePanel.title = Add<UISprite>(purchase, "title");
		purchasePanel.message = Add<UILabel>(purchase, "message");
		purchasePanel.levelIcon = Add<UISprite>(purchase, "levelIcon");
		return root;
	}

	public static bool OpenPurchasePanel()
	{
		VIPPanelShowMessage next = VipManager.instance.getVIPShowMessage(VipManager.instance.getVipLevel() + 1);
		if (next == null)
			return false;
		// The purchase panel goes 1000 above the highest tracked z, e.g. 1500 over a panel shown
		// at 500, or 1000 when none is tracked.
		UIManager.instance.ShowPanel(UI_VIPPurchasePanel.Name, UIManager.instance.GetTopPanelZ() + 1000);
		UI_VIPPurchasePanel.instance.vipName = next.levelName;
		UI_VIPPurchasePanel.instance.iconName = next.iconName;
		UI_VIPPurchasePanel.instance.nameSpriteName = next.vipNameSpriteName;
		UI_VIPPurchasePanel.instance.Flush();
		return true;
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name) { layer = parent.layer };
		child.transform.parent = parent.transform;
		return child;
	}

	private static T Add<T>(GameObject parent, string name) where T : Component, new()
	{
		return Child(parent, name).AddComponent<T>();
	}

	/// <summary>
	/// Builds a button whose VIPLabel and Title/Name children carry sprites; border, VIP and
	/// NoVipLabel are bare objects.
	/// </summary>
	private static Transform Button(GameObject parent, string name)
	{
		GameObject button = Child(parent, name);
		Child(button, "border");
		Add<UISprite>(button, "VIPLabel");
		GameObject title = Child(button, "Title");
		Add<UISprite>(title, "Name");
		Child(title, "VIP");
		Child(title, "NoVipLabel");
		return button.transform;
	}
}
