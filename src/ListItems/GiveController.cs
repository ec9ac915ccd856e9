/*
 * Sends gifts to a friend: either one inventory item, or a set of shop items each with its own
 * payment kind. GiveSingleItem and GiveShopItemsWithCallback each clear the other mode's state,
 * build the default message from the player's display name and open the dialog. Name then pushes
 * the friend name and message into it. StartRoutine opens the invite list so that a picked friend
 * fills in the name. ConfirmSend shows a confirm whose OK sends the matching request or hands the
 * shop items to the callback. The two message bus handlers report the server's reply and close the
 * dialog.
 */
using System.Collections;
using System.Collections.Generic;
using Metadata;

namespace ListItems
{
    public class GiveController : ControllerBase
    {
        /// <summary>
        /// When set, confirming hands the shop items to this callback instead of sending them;
        /// IsReady clears it after sending.
        /// </summary>
        public ShopController2.ShopPurchaseCallback SendCallback;
        string m_friendName;
        string m_SendMessage;
        ShopItem[] m_ShopItemDatas = null;
        global::Gameplay.ItemPriceKind[] m_WaysOfPayments = null;
        IvtrItem selectedIvtrItem;
        UIGiveDlg m_GiveDlg;

        public GiveController(string name)
			: base(name)
        {
            // Handlers are registered under the fixed key "UIGiveController", not the controller's
            // name, and Unsubscribe removes them by the same key and ids. OnItemInfo handles
            // ItemShoppingSend_Re replies and OnItemSended handles ItemSend_Re replies.
            global::DanceGame.MessageBus.Register("UIGiveController", 4020, 3000, new global::DanceGame.MessageBus.CommandHandler(OnItemInfo));
            global::DanceGame.MessageBus.Register("UIGiveController", 4018, 3000, new global::DanceGame.MessageBus.CommandHandler(OnItemSended));
        }

        public override void Unsubscribe()
        {
            global::DanceGame.MessageBus.Unregister("UIGiveController", 4020);
            global::DanceGame.MessageBus.Unregister("UIGiveController", 4018);
        }

        public override IEnumerator CreateRoutine()
        {
            return null;
        }

        public void GiveSingleItem(IvtrItem itemData)
        {
            selectedIvtrItem = itemData;

            m_friendName = string.Empty;
            // Clearing the shop arrays makes ConfirmSend take the inventory-item path.
            m_ShopItemDatas = null;
            m_WaysOfPayments = null;

            m_SendMessage = Config.Item<MailString>().giveGiftTitle_Shop;
            m_SendMessage = string.Format(m_SendMessage, global::Gameplay.LocalPlayer.GetInstance().DisplayName());

            global::DanceGame.DialogManager.Instance().GetUI(typeof(UIGiveDlg), ShowGiftDlg);
        }

        public void GiveShopItems(ShopItem[] items, global::Gameplay.ItemPriceKind[] wayOfPayments)
        {
            GiveShopItemsWithCallback(items, wayOfPayments, null);
        }

        public void GiveShopItemsWithCallback(ShopItem[] items, global::Gameplay.ItemPriceKind[] wayOfPayments, ShopController2.ShopPurchaseCallback shopFriendHandler)
        {
            m_friendName = string.Empty;
            m_ShopItemDatas = items;
            m_WaysOfPayments = wayOfPayments;
            // Clearing the inventory item keeps ConfirmSend on the shop path; a null handler means
            // confirming sends directly.
            selectedIvtrItem = null;

            m_SendMessage = Config.Item<MailString>().giveGiftTitle_Shop;
            m_SendMessage = string.Format(m_SendMessage, global::Gameplay.LocalPlayer.GetInstance().DisplayName());
            SendCallback = shopFriendHandler;

			global::DanceGame.DialogManager.Instance().GetUI(typeof(UIGiveDlg), ShowShopItemsDlg);
        }

        public void StartRoutine()
        {
            var inviteFriendController = UIControllerManager.GetUIController<global::ActivityControllers.InviteController>("UIInviteController");
            inviteFriendController.OpenInviteType(global::ActivityControllers.InviteListType.d, false);
            // RoleSelected is assigned after the list opens; a pick then goes to
            // OnUpdataFriendInfo.
            inviteFriendController.RoleSelected = OnUpdataFriendInfo;
        }

        public void SetFriendName(string name)
        {
            m_friendName = name;
            // The name is stored even when no dialog is bound, so Name can show it once the dialog
            // opens.
            if (null != m_GiveDlg)
            {
                m_GiveDlg.SetFriendName(m_friendName);
            }
        }

        public void SetTitle(string message)
        {
            // Only stored here; it reaches the dialog on the next Name call and is sent as the
            // content.
            m_SendMessage = message;
        }

        public void Bind(UIGiveDlg dlg)
        {
            m_GiveDlg = dlg;
        }

        public void Name()
        {
            if (m_GiveDlg != null)
            {
                m_GiveDlg.SetFriendName(m_friendName);
                m_GiveDlg.SetText(m_SendMessage);
            }
        }

		private bool OnItemInfo(global::LANRAREL.Command cmd)
		{
            var data = cmd as global::LANRAREL.ItemShoppingSend_Re;
            // Retcode 0 shows the send-success message, and any other code is shown by its id. The
            // dialog closes either way, and the handler returns false.
            if (data.retcode == 0)
            {
                SysMessageController.Popup(Config.Item<ShopWords>().send_success);
            }
            else
            {
                SysMessageController.PopupById(data.retcode);
            }

            if (m_GiveDlg != null)
            {
                m_GiveDlg.Show(false);
            }

            return false;
        }
        
        private bool OnItemSended(global::LANRAREL.Command cmd)
        {
            // Same reply handling as OnItemInfo, for inventory-item sends.
            var data = cmd as global::LANRAREL.ItemSend_Re;
            if (data.retcode == 0)
            {
                SysMessageController.Popup(Config.Item<ShopWords>().send_success);
            }
            else
            {
                SysMessageController.PopupById(data.retcode);
            }

            if (m_GiveDlg != null)
            {
                m_GiveDlg.Show(false);
            }

            return false;
        }

		public void IsReady()
		{
			// Sends the shop items at once, with no confirm, then drops any callback so that a
			// later confirm sends directly.
			SendItem();
			if (SendCallback != null)
			{
				SendCallback = null;
			}

		}

        private void SendItem()
        {
            LANRAREL.ItemShoppingSend itemSend = new LANRAREL.ItemShoppingSend();
            itemSend.details = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.ShoppingDetail>();
			for (int j = 0; j < m_ShopItemDatas.Length; j++)
			{
				// The flag is 2 when the payment kind at the same index is b and 0 otherwise.
				// m_WaysOfPayments must be at least as long as m_ShopItemDatas.
				itemSend.details.Add(m_ShopItemDatas[j].PackShoppingDetail(m_WaysOfPayments[j] == global::Gameplay.ItemPriceKind.b ? 2 : 0));
			}
            
            itemSend.receiver_name = new LANRAREL.Common.Octets(m_friendName);
            itemSend.content = new LANRAREL.Common.Octets(m_SendMessage);
            
            global::Gameplay.ProtocolSender.SendCommand(itemSend);
        }

        public void ConfirmSend()
        {
            // The notice switches to the binding-money warning as soon as any item is priced in
            // RAll or RBinding. Shop items are checked before the inventory item; with neither
            // set, nothing is shown.
            string notice = Config.Item<ShopWords>().will_send_all_items;
            if (null != m_ShopItemDatas)
            {
                foreach (var item in m_ShopItemDatas)
                {
                    if (item.MoneyType == MoneyType.RAll || item.MoneyType == MoneyType.RBinding)
                    {
                        notice = Config.Item<ShopWords>().hint_give_rbind_item_will_cost_r;
                        break;
                    }
                }
                
                var cmd = SysMessageController.Popup(notice, PopupMessage.MessageBoxStyle.Confirm);
                cmd.OnOk = OnConfirmSendItem;
            }
            else if (null != selectedIvtrItem)
            {
                var cmd = SysMessageController.Popup(notice, PopupMessage.MessageBoxStyle.Confirm);
                cmd.OnOk = OnConfirmSendIvtrItem;
            }
        }

		private void ShowGiftDlg(UnityEngine.Component obj)
        {
            if (null != m_GiveDlg)
            {
                m_GiveDlg.DoModal();
                Name();
            }
        }

        private void ShowShopItemsDlg(UnityEngine.Component obj)
        {
            if (null != m_GiveDlg)
            {
                m_GiveDlg.DoModal();
                Name();
            }
        }

        private void OnUpdataFriendInfo(long[] friendId, string[] friendName)
        {
            if (friendName.Length > 0)
            {
                // Only the first picked name is used and the ids are ignored; an empty pick leaves
                // the name unchanged.
                m_friendName = friendName[0];
                m_GiveDlg.SetFriendName(m_friendName);
            }
        }

        private void OnConfirmSendItem(MessageContext userdata)
        {
            if (SendCallback != null)
            {
                // The callback gets a new list copied from the array, plus the value 1.
                SendCallback(new List<ShopItem>(m_ShopItemDatas), 1);
            }
            else
            {
                SendItem();
            }
        }

        private void OnConfirmSendIvtrItem(MessageContext userdata)
        {
            // Always sends a count of 1, taking the position from selectedIvtrItem.
            global::Gameplay.ProtocolSender.SendCommand(new LANRAREL.ItemSend
            {
                item_pos = selectedIvtrItem.PosInInventory,
                receiver_name = new LANRAREL.Common.Octets(m_friendName),
                content = new LANRAREL.Common.Octets(m_SendMessage),
                count = 1
            });
        }
    }
}
