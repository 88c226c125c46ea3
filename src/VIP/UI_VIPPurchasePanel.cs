/*
 * A VIP upgrade prompt. Flush fills the title, icon and message from the public name fields. The
 * purchase button requests the level one above the player's current level. A successful purchase
 * levels the player up, hides this panel, refreshes the show panel if it is open, and then runs
 * the level-up hook.
 */
using UnityEngine;

public class UI_VIPPurchasePanel : MonoBehaviour
{
	public const string Name = "VIPPurchasePanel";

	public string vipName, iconName, nameSpriteName;

	public UISprite title;
	public UILabel message;
	public UISprite levelIcon;

	private static UI_VIPPurchasePanel _instance;

	public void Flush()
	{
		title.spriteName = nameSpriteName;
		message.text = "现在升级为" + vipName + "即可领取专属大礼";
		levelIcon.spriteName = iconName;
	}

	public void OnBuyResult(bool result, int param1, int param2)
	{
		if (result)
		{
			VipManager.instance.levelUp();
			UIManager.instance.HidePanel(Name);
			GameObject showPanel = UIManager.instance.GetPanel(UI_VIPShowPanel.Name);
			if (showPanel != null && showPanel.activeSelf)
			{
				// The flag is set before Flush so that the refreshed show panel replays its
				// right-button scale pulse.
				UI_VIPShowPanel.instance.isShowButtonEffect = true;
				UI_VIPShowPanel.instance.Flush(VipManager.instance.getVipLevel());
			}
			VipManager.instance.OnVIPLevelUp();
		}
		else
		{
			UIManager.instance.showAlertTip("购买VIP失败！");
		}
	}

	public void OnClickCloseButton()
	{
		UIManager.instance.HidePanel(Name);
	}

	public void OnClickPurchaseVIPButton()
	{
		LogSender.SaveIntentPayInfo(PayReason.THREE_SHOP, ItemID.VIP, VipManager.instance.getVipLevel() + 1, -1, PayPos.VIP_PURCHASEPANNEL);
		PaymentManager.instance.StartBuyItem(-1, ItemID.VIP, VipManager.instance.getVipLevel() + 1, OnBuyResult); 
	}

	void OnClose()
	{
		OnClickCloseButton();
	}
	
	void Awake()
	{
		_instance = this;

	}
	
	public static UI_VIPPurchasePanel instance
	{
		get { return _instance; }
	}
}
