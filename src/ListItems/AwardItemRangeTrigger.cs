/*
 * Registers a preload range on the row proxy. Entering it refreshes the award data, which starts
 * the icon download; leaving it releases the display.
 */
namespace ListItems
{
	public class AwardItemRangeTrigger : DanceGame.ListItemProxy {
		
		public AwardItemRangeTrigger()
		{
			AddPreloadRange(2f, 2f, 1f, 1f, OnRangeEnter, OnRangeExit);
		}
		
		
		static bool OnRangeEnter(DanceGame.ListItemProxy proxy)
		{
			AwardItemData2 data = proxy.GetItemData() as AwardItemData2;
			data.Refresh();
			return true;
		}
		
		static bool OnRangeExit(DanceGame.ListItemProxy proxy)
		{
			AwardItemData2 data = proxy.GetItemData() as AwardItemData2;
			data.Release();
			return true;
		}
		
	}
}
