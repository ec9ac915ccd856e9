/*
 * Holds an item id and count for one list entry and owns the picture display for that item.
 * UpdateDisplay creates the display, or replaces it when the id changes, and starts its download.
 * It then queues a task that refreshes the entry once the download is done. ReleaseDisplay
 * destroys the display and cancels that task.
 */
using UnityEngine;

namespace ListItems{
public class ItemSlot : global::DanceGame.ListItemData{
	
	private global::App.Layout.AsyncTask _task ;

	public int ItemId;
	public int ItemCount;
	public  ItemDisplay  Display ;
	
	
	public ItemSlot( int _itemid, int _amount)
	{
		ItemId = _itemid;
		ItemCount = _amount;
		
	}
	
	public void UpdateDisplay()
	{
		// An id of 0 means the slot holds no item, so any existing display is destroyed and
		// dropped.
		if( ItemId != 0 )
		{	
			
			if( Display == null || Display.ID != ItemId)
			{
				if(Display != null) Display.DestroyObject();
				Display = new PictureItem( ItemId );
				
			}
			
			if( !Display.IsDone ){
				Display.StartDownload();
			}
			
			this._task = global::App.Layout.AsyncTask.Enqueue( this._task, Display,
				new global::App.Layout.AsyncTask.TaskPredicate( IsDisplayDone ),
				new global::App.Layout.AsyncTask.TaskPredicate( this.OnDisplayReady ));
			
		}
		else
		{
		
			if(Display != null) Display.DestroyObject();
			Display = null;
		
		}
		
	}
	
	public void ReleaseDisplay()
	{	
		
		if(Display != null){ 
			Display.DestroyObject();
			Display = null;
			// The pending task is cancelled only when a display existed; with no display, _task is
			// left as it is.
			global::App.Layout.AsyncTask.Cancel( this._task );
			this._task = null;
		}
		
	}
	
	
	private static bool IsDisplayDone (object context )
	{
		return ( context as ItemDisplay ).IsDone;
	}
	
	private bool OnDisplayReady (object context )
	{
		
		base.Refresh();
		
		return true;
	}
}
}
