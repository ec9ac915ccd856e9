/*
 * Registers a preload range on award rows. Its load callback calls UpdateDisplay on the row's
 * AwardItemData and its release callback calls Release, so each picture is fetched and freed as
 * the list reports it.
 */
using DanceGame;

namespace ListItems
{
    public class AwardListEntry : ListItemProxy
    {
        public AwardListEntry()
        {
            AddPreloadRange(2f, 2f, 1.5f, 1.5f, LoadDisplay, ReleaseDisplay);
        }

        private static bool LoadDisplay(ListItemProxy proxy)
        {
            // This assumes every row using this proxy carries AwardItemData, as UILivenessRoot
            // adds them.
            AwardItemData data = proxy.GetItemData() as AwardItemData;
            data.UpdateDisplay();
            return true;
        }

        private static bool ReleaseDisplay(ListItemProxy proxy)
        {
            AwardItemData data = proxy.GetItemData() as AwardItemData;
            data.Release();
            return true;
        }
    }
}
