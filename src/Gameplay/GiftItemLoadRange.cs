/*
 * Preload proxy for gift rows: load calls GiftItemData.Refresh and release calls ReleaseDisplay,
 * both assuming the data is a GiftItemData.
 */
using DanceGame;

namespace Gameplay
{
    public class GiftItemLoadRange : ListItemProxy
    {
        public GiftItemLoadRange()
        {
            this.AddPreloadRange(2f, 2f, 1f, 1f, (ListItemProxy proxy) => { GiftItemData item = proxy.GetItemData() as GiftItemData; item.Refresh(); return true; }, (ListItemProxy proxy) => { GiftItemData item = proxy.GetItemData() as GiftItemData; item.ReleaseDisplay(); return true; });
        }
    }
}
