/*
 * Buys a cart of shop items through a modal dialog. SetCart fills the queue from item ids and
 * counts and then loads the dialog. ShowFastBuyDlg opens it and calls Name, which refreshes the
 * dialog with the first item and runs IsReady to total the costs per currency into the three money
 * fields. StartRoutine checks those totals against the player's balances. It then either prompts a
 * recharge or a warning, or buys each queued item and hides the dialog. OpenFastBuy and
 * TryPromptHornPurchase are static entry points for a single item.
 */
using System.Collections.Generic;
using Metadata;

namespace ListItems
{
	public class FastBuyController : ControllerBase
	{
		UIFastBuyDlg m_UIFastBuyDlg;
		List<ShopItem> m_FastBuyItemsQueue = new List<ShopItem>();
		/// <summary>
		/// Totals from the last IsReady pass: m_giftCoin is checked against binding money,
		/// m_moneyEarth against RMoney and m_moneyGoldCoin against game coins. StartRoutine reads
		/// them as they stand.
		/// </summary>
		int m_giftCoin = 0, m_moneyEarth = 0, m_moneyGoldCoin = 0;

		public FastBuyController(string name)
			: base(name)
		{ }

		public void Bind(UIFastBuyDlg dlg)
		{
			m_UIFastBuyDlg = dlg;

			global::UnityEngine.Debug.Log("We set ui on UIFastBuyController");
		}

		public void StartRoutine()
		{
			// If any single currency falls short, nothing is bought. The recharge prompt is tried
			// with the RMoney total, and only when it does not show does the generic
			// not-enough-money popup appear.
			if(m_giftCoin > global::Gameplay.LocalPlayer.GetInstance().BindingMoney() || m_moneyEarth > global::Gameplay.LocalPlayer.GetInstance().RMoney() || m_moneyGoldCoin > global::Gameplay.LocalPlayer.GetInstance().GameCoinAmount())
            {
			    if (RechargeController.TryPromptRecharge(m_moneyEarth, false) == false)
			    {
                    SysMessageController.Popup(Config.Item<ShopWords>().not_enough_money);
			    }
			    return;
            }

			for(int i = 0; i < m_FastBuyItemsQueue.Count; i++)
			{
				var item = m_FastBuyItemsQueue[i];
				if(item != null) item.Buy(0);
			}
			m_UIFastBuyDlg.Show(false);
		}

		public static void OpenFastBuy(int itemId)
		{
			// Does nothing when no controller is registered under this name; otherwise it puts one
			// unit of the item in the cart.
			var controller = UIControllerManager.GetUIController<FastBuyController>("UIFastBuyController");
			if (controller != null)
			{
				controller.SetCart(new[] { itemId }, new[] { 1 });
			}
		}

        /// <summary>
        /// 物品不足时提示购买
        /// </summary>
        public static bool TryPromptHornPurchase(int itemId, int needCount)
		{
            IvtrItemTemplate _item = Template.GetValue(itemId) as IvtrItemTemplate;
			if (_item != null)
			{
				var curhasnum = global::ActivityControllers.GameSingleton.GetZeroTypeBagItems().CountAvailableById(itemId);
				var _name = _item.name;
				// Only when the bag holds fewer than needCount is a confirm shown, and its OK
				// opens the fast buy for one unit. Returns false both when the template is missing
				// and when the player has enough.
				if (curhasnum < needCount) //不够，要买
				{
					PopupMessage msgCmdData = SysMessageController.Popup(string.Format(Config.Item<ChatString>().buyHornMsg, _name), PopupMessage.MessageBoxStyle.Confirm, true);
					msgCmdData.OnOk = delegate(MessageContext userdata) {
						OpenFastBuy(itemId);
					};

					return true;
				}
			}
            return false;
		}

		public void SetCart(int[] itemIds, int[] counts)
		{
			// The cart is replaced, not appended. A null counts array or a missing entry defaults
			// to 1. An id not found in the shop shows a hint and stops: items before it stay
			// queued, but the dialog is not opened.
			m_FastBuyItemsQueue.Clear();
			for (int i = 0; i < itemIds.Length; ++i)
			{
				int itemId = itemIds[i];
				var item = Shop.FindItemInShop(itemId);
				if (item != null)
				{
					int cursor = 1;
					if(counts != null && counts.Length > i) cursor = counts[i];
					item.ShoppingCount = cursor;

					m_FastBuyItemsQueue.Add(item);
				}
				else
				{
					var shopWords = Config.Item<ShopWords>();
					SysMessageController.Popup(shopWords.no_item_hint);
					return;
				}
			}

			global::DanceGame.DialogManager.Instance().GetUI(typeof (UIFastBuyDlg), ShowFastBuyDlg);
		}

        public void Name()
        {
            UpdatePlayerMoney();
            IsReady();
        }

        public void IsReady()
		{
			if (m_UIFastBuyDlg != null)
			{
				m_giftCoin = 0;
			    m_moneyEarth = 0;
			    m_moneyGoldCoin = 0;

				// RAll items can be paid from binding money or RMoney, so they are summed apart
				// and split after the loop.
				int addRB = 0;
				for (int i = 0; i < m_FastBuyItemsQueue.Count; ++i)
				{
					var item = m_FastBuyItemsQueue[i];
					var price = item.Price1;

					switch (item.MoneyType)
					{
						case MoneyType.GameCoin:
							m_moneyGoldCoin += price * item.ShoppingCount;
							break;

						case MoneyType.RBinding:
							m_moneyEarth += price * item.ShoppingCount;
							break;

						case MoneyType.RAll:
							addRB += price * item.ShoppingCount;
							break;

						case MoneyType.R:
							m_moneyEarth += price * item.ShoppingCount;
							break;
					}
				}

				// m_giftCoin was reset to 0 above, so this is the full binding balance. Example:
				// balance 50 and RAll total 80 take the middle branch, so m_moneyEarth gains 80 -
				// 50 + 0 = 30 and m_giftCoin becomes 50. A balance of 100 puts all 80 in
				// m_giftCoin, and a balance of 0 puts it all in m_moneyEarth.
				int rbindDiff = global::Gameplay.LocalPlayer.GetInstance().BindingMoney() - m_giftCoin;

				if (rbindDiff > addRB)
				{
					m_giftCoin += addRB;
				}
				else if (rbindDiff > 0)
				{
					m_moneyEarth += addRB - global::Gameplay.LocalPlayer.GetInstance().BindingMoney() + m_giftCoin;
					m_giftCoin = global::Gameplay.LocalPlayer.GetInstance().BindingMoney();
				}
				else
				{
					m_moneyEarth += addRB;
				}

				m_UIFastBuyDlg.SetMoney(m_moneyEarth, m_giftCoin, m_moneyGoldCoin);
				m_UIFastBuyDlg.SetPlayerMoney(global::Gameplay.LocalPlayer.GetInstance().RMoney(), global::Gameplay.LocalPlayer.GetInstance().BindingMoney(), global::Gameplay.LocalPlayer.GetInstance().GameCoinAmount());
			}
		}

		private void UpdatePlayerMoney()
        {
			if (m_UIFastBuyDlg != null)
			{
				// Reads the first queued item, so the queue must be non-empty when this runs.
				m_UIFastBuyDlg.Refresh(new ShopItemCell { shopItem = m_FastBuyItemsQueue[0] });
			}
        }

		private void ShowFastBuyDlg(global::UnityEngine.Component obj)
		{
			m_UIFastBuyDlg.DoModal();
			// Runs after DoModal and fills the open dialog with the item, the totals and the
			// balances.
			Name();
		}
	}
}
