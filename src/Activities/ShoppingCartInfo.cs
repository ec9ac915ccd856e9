using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Rpcdata;
using Gameplay;

namespace Activities
{
    /// <summary>
    /// The black marketeer's cart: the items (shop item id and count) the server offers, asked for
    /// when the activity refreshes and again after a purchase.
    /// </summary>
    public class ShoppingCartInfo : ActivityAward
    {
        private readonly List<GPair> sellItems = new List<GPair>();

        public event System.Action CartChanged;

        public override void OnRefresh()
        {
            ProtocolSender.SendProtocol(new GetBlackShopSellItem() { roleid = LocalPlayer.GetInstance().GetId() });
        }

        public override bool HandleProtocol(LANRAREL.IO.Protocol protocol)
        {
            if (protocol is DecBlackShopSellItem_Re)
            {
                OnRefresh();
                return true;
            }
            GetBlackShopSellItem_Re list = protocol as GetBlackShopSellItem_Re;
            if (list == null || list.retcode != 0)
            {
                return false;
            }
            sellItems.Clear();
            foreach (GPair pair in list.sell_items)
            {
                sellItems.Add(pair);
            }
            if (CartChanged != null)
            {
                CartChanged();
            }
            return true;
        }

        /// <summary>
        /// How many items the cart holds.
        /// </summary>
        public int GetItemCount()
        {
            return sellItems.Count;
        }

        /// <summary>
        /// The cart's shop items with their counts; an item the shop lacks is left out.
        /// </summary>
        public List<ShopItem> GetItems()
        {
            List<ShopItem> items = new List<ShopItem>();
            foreach (GPair pair in sellItems)
            {
                ShopItem item = Shop.FindItemInShop(pair.key);
                if (item != null)
                {
                    item = item.Clone();
                    item.ShoppingCount = pair.value;
                    items.Add(item);
                }
            }
            return items;
        }
    }
}
