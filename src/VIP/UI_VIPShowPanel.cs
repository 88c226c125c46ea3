/*
 * Drives the VIP showcase page, which shows one VIP level at a time: role model, daily reward
 * icons, attribute lines, and a left and right level button. Its main button either claims today's
 * reward or buys the next level. Show and ShowPage choose a level and store its display message,
 * then Flush picks the final-level or normal layout and calls UpdateUI to rebuild the content.
 * Purchases paid with money or with coins end in OnBuyResult, which levels up and flushes again.
 * Claiming a reward starts a coroutine that flies copies of the reward icons away and then moves
 * the page to the next level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_VIPShowPanel : MonoBehaviour
{
	public const string Name = "VIPShowPanel";

	public GameObject Reward_Item_Prefab;
	public GameObject Show_Attrs_Prefab;

	public Transform FinalLevelPanel;
	public Transform NormalLevelPanel;
	public Transform LeftBackPanel;
	public Transform RightBackPanel;
	public Transform rolePos;

	public UISprite ADSprite;
	public UILabel vipName;
	public UILabel btnLabel;
	public UILabel timeLabel;
	public GameObject remianLevel;
	public UILabel remainLevelLabel;

	public Transform leftButton, rightButton; //左右按钮;

	public UIGrid dailyRewardGrid;
	public GameObject[] vipAttributes;
	public VIPPanelShowMessage message;

	/// <summary>
	/// The level currently on screen. Flush never leaves it at 0, because level 0 is displayed as
	/// level 1.
	/// </summary>
	private int nowShowLevel;

	private Vector3[] buttonPosition;

	/// <summary>
	/// isShowButtonEffect lets Flush replay the right button's scale pulse; OnClickVIPLabel clears
	/// it and OnCloseButton sets it again. showTweenNow makes the next Flush claim the daily reward
	/// and run its animation.
	/// </summary>
	public bool isShowButtonEffect, showTweenNow;
	private GameObject roleModel;
	public GameObject luckBtn;
	public UIPayLabel upgradePrice;

	public UITweener[] pageAnis;

	/// <summary>
	/// Start of the one-hour countdown shown by Update. It is reset when the hour runs out or when
	/// the clock goes backwards.
	/// </summary>
	private System.DateTime beginTime;

	private static UI_VIPShowPanel _instance;

	public void Flush(int level)
	{
		// Level 0 refreshes the luck button through SendMessage, and any other level closes it.
		// DontRequireReceiver means nothing fails if no script handles the message.
		if (level == 0)
		{
			luckBtn.SendMessage("RefreshBtnByMessage", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			luckBtn.SendMessage("Close", SendMessageOptions.DontRequireReceiver);
		}

		nowShowLevel = level == 0 ? 1 : level;
		int nowLevel = VipManager.instance.getVipLevel();
		// A player already at the top level gets the final layout, whatever level was requested.
		if (nowLevel == VipManager.instance.getVIPLevelNumber())
		{
			NormalLevelPanel.gameObject.SetActive(false);
			FinalLevelPanel.gameObject.SetActive(true);
			refreshVIPButton(nowShowLevel, FinalLevelPanel.Find("VIPButton"), true);
		}
		else
		{
			NormalLevelPanel.gameObject.SetActive(true);
			FinalLevelPanel.gameObject.SetActive(false);

			// There are two button pairings. When the shown level is the player's own, left is
			// that level (lit) and right is the next one. Otherwise left is the level below (dim)
			// and right is the shown level (lit). Example: a player at level 1 calling Flush(2)
			// gets level 1 on the left and level 2 lit on the right. A player at 0 calling
			// Flush(0) sees level 1, so the left button is level 0 with the plain sprite.
			if (nowShowLevel == nowLevel) //处于  普通界面    和   最高等级界面   底层变化
			{
				LeftBackPanel.gameObject.SetActive(true);
				RightBackPanel.gameObject.SetActive(false);

				refreshVIPButton(nowShowLevel, leftButton, true);  //左右按钮切换
				refreshVIPButton(nowShowLevel + 1, rightButton, false);

			}
			else
			{
				LeftBackPanel.gameObject.SetActive(false);
				RightBackPanel.gameObject.SetActive(true);

				refreshVIPButton(nowShowLevel - 1, leftButton, false);
				refreshVIPButton(nowShowLevel, rightButton, true);
			}

			// The pulse is rewound and replayed each time, and only for players above level 0.
			if (VipManager.instance.getVipLevel() > 0 && isShowButtonEffect)
			{
				rightButton.GetComponent<TweenScale>().ResetToBeginning();
				rightButton.GetComponent<TweenScale>().PlayForward();
			}
		}

		UpdateUI(nowShowLevel);
		if (showTweenNow)
			StartCoroutine(UpdateLevelGetRewardTween());

		//页签切换动画
		if (pageAnis != null)
		{
			// Every page tween is rewound before it plays, so the page transition repeats on each
			// Flush; null entries are skipped.
			foreach (UITweener pageAni in pageAnis)
			{
				if (pageAni != null)
				{
					pageAni.ResetToBeginning();
					pageAni.PlayForward();
				}
			}
		}
	}

	public static void Show()
	{
		// The panel opens 1000 above the current top panel depth before a level is chosen.
		UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 1000);
		instance.playSound();

		VipManager curInstance = VipManager.instance;
		int level = curInstance.getVipLevel();
		// A claimable daily reward, or level 3, shows the player's own level. A player below 3
		// with nothing to claim sees the next level as an upgrade offer. Above 3 with nothing to
		// claim, neither branch runs and the panel keeps its last content.
		if (curInstance.isTodayCanGetDailyReward() || level == 3)
		{
			instance.message = VipManager.instance.getVIPShowMessage(level);
			instance.Flush(VipManager.instance.getVipLevel());
		}
		else if (level < 3)
		{
			instance.message = VipManager.instance.getVIPShowMessage(level + 1);
			instance.Flush(VipManager.instance.getVipLevel() + 1);
		}
	}

	private void playSound()
	{
	}

	private void UpdateRoleModel(int id)
	{
		// Only one model exists at a time. The previous one is destroyed, then the new one is
		// parented under rolePos with a reset local transform and moved, with its children, to the
		// "UI" layer.
		if (roleModel != null) Destroy(roleModel);
		roleModel = VipManager.instance.GetModelById(id);
		roleModel.transform.parent = rolePos;
		roleModel.transform.localPosition = Vector3.zero;
		roleModel.transform.localRotation = Quaternion.identity;
		roleModel.transform.localScale = Vector3.one;
		NGUITools.SetChildLayer(roleModel.transform, LayerMask.NameToLayer("UI"));
		VipManager.instance.PlayUISelect(roleModel);
	}

	IEnumerator UpdateLevelGetRewardTween()
	{
		// The reward is claimed at once and the icon animation starts half a second later.
		// Clearing the flag stops later Flush calls from starting this coroutine again.
		VipManager.instance.getDailyReward();

		yield return new WaitForSeconds(0.5f);
		StartCoroutine(showGetDailyReward());
		showTweenNow = false;
	}

	private void refreshVIPButton(int level, Transform button, bool isLight)
	{
		// Each button needs "border" and "VIPLabel" children, while "Title" and "Title/NoVipLabel"
		// are optional. A level of 0 or below uses the fixed "vip_putong" sprite and hides the
		// name.
		if (isLight) button.Find("border").gameObject.SetActive(true);
		else button.Find("border").gameObject.SetActive(false);

		if (level > 0)
		{
			button.Find("VIPLabel").GetComponent<UISprite>().spriteName = VipManager.instance.getVIPShowMessage(level).iconName;
		}
		else
		{
			button.Find("VIPLabel").GetComponent<UISprite>().spriteName = "vip_putong";
		}

		if (button.Find("Title") != null)
		{
			if (level == 0)
			{
				button.Find("Title/Name").gameObject.SetActive(false);
				button.Find("Title/VIP").gameObject.SetActive(false);
				if (button.Find("Title/NoVipLabel") != null)
					button.Find("Title/NoVipLabel").gameObject.SetActive(true);
			}
			else
			{
				button.Find("Title/Name").gameObject.SetActive(true);
				button.Find("Title/VIP").gameObject.SetActive(true);
				if (button.Find("Title/NoVipLabel") != null)
					button.Find("Title/NoVipLabel").gameObject.SetActive(false);
				button.Find("Title/Name").GetComponent<UISprite>().spriteName = VipManager.instance.getVIPShowMessage(level).vipNameSpriteName;
			}
		}
	}

	private void UpdateUI(int level)
	{
        // Rebuilds all level content from the display message. Reward icons are recreated from the
        // prefab on every call. Attribute slots beyond the message's line count are hidden; for
        // example, 5 slots and 3 lines leave slots 4 and 5 off.
        VIPPanelShowMessage message = VipManager.instance.getVIPShowMessage(level);
		UpdateRoleModel(message.modelId);
		DeleteGridChildren(dailyRewardGrid);
		foreach (Item temItem in message.dailyRewards)
		{
			GameObject showItem = NGUITools.AddChild(dailyRewardGrid.gameObject, Reward_Item_Prefab);
			showItem.GetComponent<UISprite>().spriteName = temItem.spriteName;
			showItem.transform.Find("Number").GetComponent<UILabel>().text = "X" + temItem.Count;
		}
		dailyRewardGrid.repositionNow = true;

		for (int i = 0; i < vipAttributes.Length; i++)
		{
			GameObject temObj = vipAttributes[i];
			if (i >= message.showMessages.Count)
			{
				temObj.SetActive(false);
			}
			else
			{
				temObj.SetActive(true);
				temObj.transform.Find("index").GetComponent<UILabel>().text = (i + 1).ToString();
				temObj.transform.Find("description").GetComponent<UILabel>().text = message.showMessages[i];
			}

		}

		vipName.text = message.levelName;
		upgradePrice.gameObject.SetActive(false);
		// Button text follows the same priority as OnGetRewardButton: claim first for a player at
		// level 1 or above, then an upgrade price if a next level exists, otherwise the
		// already-claimed text.
		if (VipManager.instance.isTodayCanGetDailyReward() && VipManager.instance.getVipLevel() >= 1)
		{
			btnLabel.text = "领取";
		}
		else
		{
			if (VipManager.instance.hasNextLevel())
			{
				remianLevel.SetActive(false);
				upgradePrice.gameObject.SetActive(true);
				upgradePrice.needShowCurrency = true;
				int id = VipManager.instance.GetVipUpgradePrice();
				var price = PayConfigManager.getPayConfig(id);
				upgradePrice.BindData(price);
				// ShowValidateUI chooses between a money-price text and the claim text for the
				// same purchase action.
				btnLabel.text = VipManager.instance.ShowValidateUI() ? price.priceInMoney + "元购买" : "领取";
			}
			else
			{
				btnLabel.text = "已领取";
			}
		}

		if (VipManager.instance.GetRemainLevel() > 0)
		{
			// The remaining-level count is hidden on the Google Play channel even when it is above
			// zero.
			remianLevel.SetActive(GameDataManager.getCurrentChannel() != GameChannel.GOOGLE_PLAY);
			remainLevelLabel.text = VipManager.instance.GetRemainLevel() + "";
		}
		else
		{
			remianLevel.SetActive(false);
		}
	}

	public void OnGetRewardButton()
	{
		// Uses the same checks as the label in UpdateUI, so a press does what the button text
		// says.
		if (VipManager.instance.isTodayCanGetDailyReward() && VipManager.instance.getVipLevel() >= 1)
		{
			getTodayVIPReward();
		}
		else if (VipManager.instance.hasNextLevel())
		{
			LogSender.SaveIntentPayInfo(PayReason.THREE_SHOP, ItemID.VIP, VipManager.instance.getVipLevel() + 1, -1, PayPos.VIP_PURCHASEPANNEL); 
			int id = VipManager.instance.GetVipUpgradePrice();
			var price = PayConfigManager.getPayConfig(id);
			// A positive money price goes through the payment system. Otherwise the coin price is
			// spent from inventory, and if that fails the coins are bought first.
			if (price.priceInMoney > 0)
			{
				PaymentManager.instance.StartBuyItem(-1, ItemID.VIP, VipManager.instance.getVipLevel() + 1, OnBuyResult);
			}
			else
			{
				if (ItemManager.instance.UseItem((ItemID)ItemID.COIN, price.priceInCoin))
				{
					OnBuyResult(true, -1, -1);
				}
				else
				{
					PaymentManager.instance.StartBuyItem(-1, ItemID.COIN, price.priceInCoin, BuyVipLackCurrency);
				}
			}
		}
	}

	private void BuyVipLackCurrency(bool result, int cid, int num)
	{
		if (result)
			OnGetRewardButton();
	}

	public void OnBuyResult(bool result, int param1, int param2)
	{
		if (result)
		{
			// The level goes up first, so that Flush and the level-up hook both see the new level.
			VipManager.instance.levelUp();
			Flush(VipManager.instance.getVipLevel());
			VipManager.instance.OnVIPLevelUp();
		}
		else
		{
			UIManager.instance.showAlertTip("购买VIP失败！");
		}
	}

	public void getTodayVIPReward()
	{
		// If the reward was already claimed, only the label changes.
		if (VipManager.instance.isTodayCanGetDailyReward() == true)
		{
			VipManager.instance.getDailyReward();
			StartCoroutine(showGetDailyReward());
		}
		else
		{
			btnLabel.text = "已领取";
		}
	}

	private IEnumerator showGetDailyReward()
	{
		// The children are copied into an array first because AddChild puts each clone into the
		// same grid. Reading childCount live would also visit the clones.
		Transform[] temChildren = new Transform[dailyRewardGrid.transform.childCount];
		for (int i = 0; i < temChildren.Length; i++)
		{
			temChildren[i] = dailyRewardGrid.transform.GetChild(i);
		}
		for (int i = 0; i < temChildren.Length; i++)
		{
			Transform temChild = temChildren[i];
			GameObject temGo = NGUITools.AddChild(dailyRewardGrid.gameObject, temChild.gameObject);
			// Each clone starts at its original's position and tweens toward (400, 300, 0) while
			// its alpha tween plays. One clone starts every 0.2 seconds, and after the last one
			// the page moves on.
			temGo.GetComponent<TweenPosition>().from = temChild.localPosition;
			temGo.GetComponent<TweenPosition>().to = new Vector3(400, 300, 0);
			temGo.GetComponent<TweenAlpha>().ResetToBeginning();
			temGo.GetComponent<TweenPosition>().ResetToBeginning();
			temGo.GetComponent<TweenAlpha>().PlayForward();
			temGo.GetComponent<TweenPosition>().PlayForward();
			yield return new WaitForSeconds(0.2f);
		}
		OnClickVIPLabel();
	}

	public void OnClickVIPLabel()
	{
		// A player above level 0 with a higher level available moves to the next level's page,
		// with the pulse stopped and the button left at 0.8 scale. At the top level the current
		// level is shown. A level-0 player is left as is.
		if (VipManager.instance.getVipLevel() > 0 && VipManager.instance.hasNextLevel())
		{
			rightButton.GetComponent<TweenScale>().enabled = false;
			rightButton.localScale = new Vector3(0.8f, 0.8f, 1);

			isShowButtonEffect = false;
			nowShowLevel = VipManager.instance.getVipLevel() + 1;

			Flush(nowShowLevel);
		}
		else if (!VipManager.instance.hasNextLevel())
		{
			nowShowLevel = VipManager.instance.getVipLevel();
			Flush(nowShowLevel);
		}
	}

	private void DeleteGridChildren(UIGrid grid)
	{
		// Unity's Destroy takes effect at the end of the frame, so childCount stays the same
		// during this loop and every child is visited.
		for (int i = 0; i < grid.transform.childCount; i++)
		{
			GameObject temObj = grid.transform.GetChild(i).gameObject;
			Destroy(temObj);
			grid.Reposition();
		}
	}

	void OnClose()
	{
		OnCloseButton();
	}

	public void OnCloseButton()
	{
		UIManager.instance.HidePanel(Name);
		// Re-arms the pulse for the next time the panel opens.
		isShowButtonEffect = true;
	}

	void Start()
	{
	}

	IEnumerator TimeLimitShow()
	{
		yield return null;
	}

	void Update()
	{

		// Counts down one hour from beginTime and restarts when it elapses. Example: 125,430 ms
		// passed leaves 3,474,570 ms, shown as 57:54:57; the last field is hundredths of a second.
		TimeSpan span = DateTime.Now - beginTime;

		int passTime = (int)span.TotalMilliseconds;
		if (passTime < 0 || passTime > 3600000)
			beginTime = DateTime.Now;
		int remainTime = 3600000 - passTime;
		int minute = remainTime / 60000;
		int second = remainTime / 1000 % 60;
		int millisecond = remainTime % 1000 / 10;

		timeLabel.text = minute.ToString("D2") + ":" + second.ToString("D2") + ":" + millisecond.ToString("D2");
	}

	void Awake()
	{
		// Starts the countdown and registers this component as the static instance used by both
		// Show methods.
		beginTime = DateTime.Now;
		_instance = this;

		buttonPosition = new Vector3[2];
		buttonPosition[0] = new Vector3(-135, 345, 0);
		buttonPosition[1] = new Vector3(145, 330, 0);

		isShowButtonEffect = true;
	}

	public static UI_VIPShowPanel instance
	{
		get { return _instance; }
	}

	public static void Show(int depth = 0)
	{
		// A depth of 0 or less means 200 above the current top panel.
		if (depth <= 0)
			depth = UIManager.instance.GetTopPanelZ() + 200;
		UIManager.instance.ShowPanel(Name, depth);
		instance.ShowPage();
	}

	private void ShowPage(int level = -1)
	{
		// A negative level means the player's own level.
		if (level < 0)
			level = VipManager.instance.getVipLevel();

		message = VipManager.instance.getVIPShowMessage(level);

		Flush(level);
	}
}
