/*
 * Preload proxy whose load callback calls Refresh and whose release callback calls Release on each
 * row's AwardItemData2, assuming that type.
 */
using DanceGame;
using ListItems;

namespace Gameplay
{
    public class NameColorRangeLoader : ListItemProxy
    {
        public NameColorRangeLoader()
        {
            this.AddPreloadRange(2f, 2f, 1f, 1f, (ListItemProxy proxy) => { AwardItemData2 item = proxy.GetItemData() as AwardItemData2; item.Refresh(); return true; }, (ListItemProxy proxy) => { AwardItemData2 item = proxy.GetItemData() as AwardItemData2; item.Release(); return true; });
        }
    }
}
