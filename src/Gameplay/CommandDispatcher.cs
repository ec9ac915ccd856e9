using DanceGame;
using LANRAREL;

namespace Gameplay
{
	/// <summary>
	/// Takes each game command the server sends: the money notices update the local player and
	/// tell the cash subscribers, a level-up of the local player shows the level hints, the base
	/// info the login info brings sets the local player's level and VIP level and loads the
	/// player's customize data, the lover commands go to CoupleManager; every command then goes to
	/// the handlers registered for its type on the MessageBus.
	/// </summary>
	public class CommandDispatcher
	{
		public delegate void VoidCallback();

		private static CommandDispatcher instance;
		private static VoidCallback cashChanged;

		public static CommandDispatcher Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new CommandDispatcher();
				}
				return instance;
			}
		}

		public void SubscribeCashChanged(VoidCallback callback)
		{
			cashChanged += callback;
		}

		public HandleResult DispatchCommand(Command command)
		{
			if (command == null)
			{
				return HandleResult.FAILED;
			}
			CashNotify cash = command as CashNotify;
			BindCashNotify bindCash = command as BindCashNotify;
			MoneyNotify money = command as MoneyNotify;
			if (cash != null || bindCash != null || money != null)
			{
				if (cash != null)
				{
					LocalPlayer.GetInstance().SetRMoney(cash.cash);
				}
				else if (bindCash != null)
				{
					LocalPlayer.GetInstance().SetBindingMoney(bindCash.cash);
				}
				else
				{
					LocalPlayer.GetInstance().SetGameCoinAmount(money.money);
				}
				if (cashChanged != null)
				{
					cashChanged();
				}
			}
			PlayerLevelUp levelUp = command as PlayerLevelUp;
			if (levelUp != null && levelUp.roleid == LocalPlayer.GetInstance().GetId())
			{
				LocalPlayer.GetInstance().DisplayLevel(levelUp.level);
				ListItems.UIControllerProvider.GetLevelupHint().OnLevelUp(levelUp.level);
			}
			BaseInfoNotify baseInfo = command as BaseInfoNotify;
			if (baseInfo != null)
			{
				LocalPlayer.GetInstance().DisplayLevel(baseInfo.level);
				LocalPlayer.GetInstance().VipLevel(baseInfo.VIP_level);
				ActivityControllers.CustomizeData.Instance.Load(baseInfo.customize_data);
			}
			ActivityControllers.CoupleManager.GetInstance().HandleCommand(command);
			MessageBus.Publish(command);
			return HandleResult.OK;
		}
	}
}
