/*
 * Registers one preload range on the list proxy. Entering the range builds the slot's display, and
 * leaving it releases the display, so pictures are only held for entries near view.
 */
using UnityEngine;

namespace ListItems{
public class ItemSlotLoader : global::DanceGame.ListItemProxy{
	
	public ItemSlotLoader():base()
	{
		
		this.AddPreloadRange( 2f, 2f, 1f, 1f, new global::DanceGame.ListItemProxy.PreloadRange.RangeArriveDelegate( OnRangeEnter ), new global::DanceGame.ListItemProxy.PreloadRange.RangeArriveDelegate( OnRangeExit )  );
	}

	
	private static bool OnRangeEnter (global::DanceGame.ListItemProxy aa )
	{
		
		// The proxy's data must be an ItemSlot; any other type makes this cast yield null.
		ItemSlot gambleitem = (aa.GetItemData() as ItemSlot );
		
		gambleitem.UpdateDisplay();
		
		
		return true;
	}
	private static bool OnRangeExit (global::DanceGame.ListItemProxy aa )
	{
		
		ItemSlot gambleitem = (aa.GetItemData() as ItemSlot )  ;
	
		gambleitem.ReleaseDisplay();
			
		return true;
	}	
	
}
}
