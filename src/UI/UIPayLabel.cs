/// <summary>
/// Shows a price in money when above zero, otherwise in coins, with an optional currency suffix.
/// </summary>
public class UIPayLabel : UILabel
{
	public bool needShowCurrency;

	public void BindData(PayConfig config)
	{
		if (config.priceInMoney > 0)
			text = config.priceInMoney + (needShowCurrency ? "元" : "");
		else
			text = config.priceInCoin + (needShowCurrency ? "金币" : "");
	}
}
