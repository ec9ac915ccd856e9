/*
 * Handles the shopping-cart activity layout. Opening it shows the cart with the activity's items,
 * or a popup when there are none, and a confirmed purchase becomes a sell request for the local
 * player.
 */
using System.Collections.Generic;
using Activities;
using Gameplay;
using ListItems;

namespace ActivityControllers
{
    public class ShoppingCartActivity : ActivityHandler
    {
        public ShoppingCartActivity() { }

        private static ShopController2.ShopPurchaseCallback purchaseCallback;
        #region 购物车
        /// <summary>
        /// The current activity must be a ShoppingCartInfo, or the as cast gives null and
        /// GetItemCount throws. The purchase callback delegate is created on first use and kept in
        /// a static field for reuse.
        /// </summary>
        public new void OpenDetail()
        {
            ShoppingCartInfo dddShopInfo = this.GetCurrentActivity() as ShoppingCartInfo;
            if (dddShopInfo.GetItemCount() > 0)
            {
                ShopController2 c = UIControllerManager.GetUIController<ShopController2>("UIShoppingCartController");
                c.OpenCartWithItems(true, dddShopInfo.GetItems(), purchaseCallback ?? (purchaseCallback = OnCartPurchase));
            }
            else
            {
                string emptyCart = Metadata.Config.Item<Metadata.ShopWords>().no_item_in_shopcart;
                SysMessageController.Popup(emptyCart);
            }
        }
        #endregion
        #region 皓石充值
        public new void RefreshDetail()
        {
            RechargeController d_ = UIControllerManager.GetUIController<RechargeController>("UIRechargeController");
            d_.Name();
        }
        #endregion

        #region 购买商品
        /// <summary>
        /// A null list sends nothing, while an empty list still sends a request with no pairs.
        /// Example: items 101 with count 2 and 205 with count 1 become pairs 101 to 2 and 205 to 1,
        /// and client_data passes through unchanged.
        /// </summary>
        private static void OnCartPurchase(List<ShopItem> newShopInfoList, int client_data)
        {
            if (newShopInfoList == null)
                return;

            LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GPair> items = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GPair>();
            foreach (ShopItem info in newShopInfoList)
            {
                LANRAREL.Rpcdata.GPair calc = new LANRAREL.Rpcdata.GPair();
                calc.key = info.ItemID;
                calc.value = info.ShoppingCount;
                items.Add(calc);
            }
            ProtocolSender.SendProtocol(new LANRAREL.DecBlackShopSellItem() { roleid = LocalPlayer.GetInstance().GetId(), client_data = client_data, sell_items = items });

        }
        #endregion
    }
}
