/*
 * Drives recharge. Name starts a pay order and shows the recharge dialog. RequestPurchase waits
 * for that order to reach Pending, fills in the amount and product, and forwards it.
 * TryPromptRecharge is the static check for a price above the player's money, and its confirm
 * reaches Name through Recharge. IsReady builds the recharge hint text.
 */
using System.Collections;
using Metadata;
using UnityEngine;

namespace ListItems
{
	///////////////////////////////////////////////////////////////////////////////
	// 充值界面的管理类
	///////////////////////////////////////////////////////////////////////////////
	public class RechargeController : ControllerBase
	{
		UIRechargeRoot m_RechargeUI;
		global::Activities.PayOrder m_recharge = null;

		public RechargeController (string name)
			: base (name)
		{
		}

		public override IEnumerator CreateRoutine()
		{
			return null;
		}

		public void StartRoutine()
		{
			// Drops the current order; Name must run again before RequestPurchase is used.
			if (m_recharge != null)
				m_recharge = null;
		}

		public void Name ()
		{
			m_recharge = global::Activities.RechargeService.StartRecharge (0, 0);
			global::DanceGame.DialogManager.Instance().GetUI (typeof(UIRechargeRoot), delegate(UnityEngine.Component obj) {
				m_RechargeUI.Show (true);
			});
		}

		public static bool TryPromptRecharge(int cost, bool earth)
		{
			var money = global::Gameplay.LocalPlayer.GetInstance().RMoney() + (earth ? global::Gameplay.LocalPlayer.GetInstance().BindingMoney() : 0);
			// Example with earth true: cost 100, RMoney 30 and binding 20 give money 50, which is
			// under 100, so the message shows 80 and 30. Returns true only when this prompt was
			// shown; a missing ShopWords config returns false.
			if(money < cost && Config.Item<ShopWords>() != null) {
				string dialogmsg = Config.Item<ShopWords>().ask_when_need_recharge;
				dialogmsg = string.Format(dialogmsg, cost - (earth ? global::Gameplay.LocalPlayer.GetInstance().BindingMoney() : 0), global::Gameplay.LocalPlayer.GetInstance().RMoney());
				PopupMessage msgCmdData = SysMessageController.Popup(dialogmsg, PopupMessage.MessageBoxStyle.Confirm);
				msgCmdData.OnConfirm = Recharge;

				return true;
			}

			return false;
		}

		public string IsReady()
		{
			var waitFor = Config.Item<RechargeHintConfig>();
			if (waitFor != null)
			{
				if (!global::Gameplay.LocalPlayer.GetInstance().IsFirstCashAdded())
				{
					return waitFor.first_recharge_hint;
				}
				else
				{
					var activity = global::Activities.ActivityManager.GetInstance().GetActivity(waitFor.not_first_hint_activity_id) as global::Activities.AccumulateValueActivity;
					if (activity != null && activity.IsInTimeWindow() && activity.IsActive())
					{
						int hintIndex = activity.GetNextStageIndex();
						if (hintIndex >= 0)
						{
							// The stage index is clamped to the last hint: index 5 with 3 hints
							// uses the third. Placeholders are filled with the lacking and needed
							// values, rounded up.
							string rawString = waitFor.not_first_hint[Mathf.Min(waitFor.not_first_hint.Length - 1, hintIndex)];
							string resultString = rawString.Replace("%moneyleft%", Mathf.Ceil(activity.GetValueLacking(hintIndex)).ToString());
							resultString = resultString.Replace("%moneyall%", Mathf.Ceil(activity.GetValueNeeded(hintIndex)).ToString());
							return resultString;
						}
					}
				}
			} 
			// Empty when there is no config, no active activity in its window, or a negative stage
			// index.
			return string.Empty;
		}

		public void Bind(UIRechargeRoot rechargeUI)
		{
			m_RechargeUI = rechargeUI;
			if(m_RechargeUI == null)
			{
				Ready = false;
				return;
			}
			Ready = true;
		}

		public void RequestPurchase(int amount)
		{
			int amountValue = amount;
			// The task waits until the order from Name reports Pending. The amount is copied for
			// the callback.
			global::App.Layout.AsyncTask.Enqueue (null, null, (object context)=>{
				return m_recharge.GetState() == global::Activities.PayOrder.PayOrderState.Pending;
			}, (object context)=>{
				m_recharge.SetProductId(amountValue);
				m_recharge.SetRmbAmount(amountValue);

				// A selected product description overrides the amount with its Value, truncated to
				// int, and sets the description to its ProductId.
				if(m_RechargeUI.CurrentDesc != null)
				{
					m_recharge.SetRmbAmount((int)m_RechargeUI.CurrentDesc.Value);
					m_recharge.description = m_RechargeUI.CurrentDesc.ProductId;
				}

				global::Activities.RechargeService.ForwardPendingOrder(m_recharge, m_recharge.description);

				m_RechargeUI.Show(false);

				return true;
			}
			);
		}

		private static void Recharge(MessageContext hander)
		{
			var controller = UIControllerManager.GetUIController<RechargeController>("UIRechargeController");
			if (controller != null)
			{
				controller.Name();
			}
		}
	}
}
