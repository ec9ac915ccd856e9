using App.Layout;

/// <summary>
/// Icons of the currencies an award or a recharge pays in; every amount of one currency shares
/// its icon.
/// </summary>
public static class CurrencyFormatter
{
	public const string ExpIcon = "icon_exp";
	public const string MoneyIcon = "icon_money";
	public const string BindMoneyIcon = "icon_bindmoney";
	public const string GameMoneyIcon = "icon_gamecoin";

	public static string GetExpIcon(long exp)
	{
		return ExpIcon;
	}

	public static string GetMoneyIcon(long cash)
	{
		return MoneyIcon;
	}

	public static string GetBindMoneyIcon(long bindCash)
	{
		return BindMoneyIcon;
	}

	public static string GetGameMoneyIcon(long gameCoin)
	{
		return GameMoneyIcon;
	}

	/// <summary>
	/// The icon of a recharge of the given amount of money.
	/// </summary>
	public static TextureLoader GetRechargeIcon(long money)
	{
		return new TextureLoader(GetMoneyIcon(money));
	}
}
