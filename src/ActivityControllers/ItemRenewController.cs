/*
 * Runs the item renewal flow: Open finds the item's shop entry, stores its inventory position and
 * the default price kind, then loads the renewal dialog and fills it. SetRenewType switches the
 * price kind and recomputes the cost, and StartRoutine sends the recharge command using the
 * position, shop ID and price slot kept from those earlier calls.
 */
using Metadata;
using LANRAREL;
using UnityEngine;
namespace ActivityControllers
{
	public class ItemRenewController : global::ListItems.ControllerBase
    {

        global::Gameplay.ItemPriceKind priceKind;
        ShopItem shopItem = null;
        int itemPos;

        int playerBalance = 0;
        UIItemRenewDlg renewDlg;

        public ItemRenewController (string rootName)
            : base (rootName)
        {
        }

        public void SetRenewDlg (UIItemRenewDlg dlg)
        {
            renewDlg = dlg;
        }

        public void Open (IvtrItem item)
        {
            shopItem = Shop.FindItemInShop (item.ID);
            //没有该物品
            if (shopItem == null) {
                ShopWords shopWord = Config.Item<ShopWords> ();
                ListItems.SysMessageController.Popup (shopWord.no_item_hint);
                return;
            }
            priceKind = global::Gameplay.ItemPriceKind.a;
            itemPos = item.PosInInventory;
            DanceGame.DialogManager.Instance().GetUI (typeof (UIItemRenewDlg), (UnityEngine.Component obj) => {
                renewDlg.DoModal ();
                renewDlg.RefreshItemInfo (item);
                RefreshCost ();
            });

        }

        public void StartRoutine ()
        {
            // playerBalance holds the value left by the last RefreshCost. A negative value, such
            // as a balance of 50 against a cost of 60 giving -10, shows the not-enough-money
            // message and sends nothing.
            if (playerBalance < 0) {
                ListItems.SysMessageController.Popup (Config.Item<ShopWords> ().not_enough_money);
                return;
            }

            Gameplay.ProtocolSender.SendCommand (new ItemRecharge () {
                pos = itemPos,
                index = shopItem.GShopID,
                slot = (sbyte)(priceKind == global::Gameplay.ItemPriceKind.a ? 0 : 2)
            });
            renewDlg.Show (false);
        }

        public void SetRenewType (global::Gameplay.ItemPriceKind way)
        {
            priceKind = way;
            RefreshCost ();
        }

        void RefreshCost ()
        {
            // Does nothing until SetRenewDlg has stored the dialog, and playerBalance then keeps
            // its earlier value.
            if (renewDlg == null)
                return;
            // Price1 is the default; price kind b selects Price3 instead.
            int cost = shopItem.Price1;
            if (priceKind == global::Gameplay.ItemPriceKind.b) {
                cost = shopItem.Price3;
            }
            Metadata.MoneyType type = shopItem.MoneyType;
            // By default the balance is the RMoney amount. Game coin and RBinding use their own
            // amounts, and RAll adds RMoney and BindingMoney together. For example, 30 plus 20
            // gives a balance of 50.
            int playerRMB = Gameplay.LocalPlayer.GetInstance().RMoney();
            switch (type) {
            case Metadata.MoneyType.GameCoin:
                playerRMB = Gameplay.LocalPlayer.GetInstance().GameCoinAmount();
                break;
            case Metadata.MoneyType.RBinding:
                playerRMB = Gameplay.LocalPlayer.GetInstance().BindingMoney();
                break;
            case Metadata.MoneyType.RAll:
                playerRMB = Gameplay.LocalPlayer.GetInstance().RMoney() + Gameplay.LocalPlayer.GetInstance().BindingMoney();
                break;

            }
            renewDlg.RefreshLifeTime (priceKind);
            renewDlg.RefreshMoney (cost, playerRMB, type);
            playerBalance = playerRMB - cost;
        }

    }
}
