/*
 * List item data that owns the picture of one shop item. Load, called by the preload range proxy,
 * creates or reuses the picture, starts its download and queues an async task that waits for
 * completion and then refreshes the item. Unload destroys the picture and cancels that task.
 * Visibility changes also drop the picture when the item stops being active.
 */
using UnityEngine;

namespace ListItems
{
	/// <summary>
	/// 负责商城物品图片的下载和销毁
	/// </summary>
	public class ItemPictureController : global::DanceGame.ListItemData
	{
        public ShopItem shopItem;
        public ItemDisplay itemDisplay;

		global::App.Layout.AsyncTask asyncState;

		/// <summary>
		/// Shared by all instances: Load builds the completion predicate once and reuses it.
		/// </summary>
		static global::App.Layout.AsyncTask.TaskPredicate customState;

		public ItemPictureController (ShopItem _itemData):base()
		{
            shopItem = _itemData;
            itemDisplay = null;
		}

        /// <summary>
        /// Destroys the picture only when IsActive() is false. The base release runs only for recursive
        /// releases.
        /// </summary>
        protected override void OnVisibilityChanged(bool _recursive)
		{
            if (!IsActive())
			{
                if(_recursive)
				{
					base.OnVisibilityChanged(_recursive);
				}
 				if(null != itemDisplay)
 				{
 					itemDisplay.DestroyObject();
 				}
 				itemDisplay = null;
 			}
		}

        public void Load()
        {
            if (null != shopItem)
            {
                // A picture is reused only when it shows the same item id; otherwise the old one
                // is destroyed first.
                if (null == itemDisplay || itemDisplay.ID != shopItem.ItemID)
                {
                    if (null != itemDisplay)
                    {
                        itemDisplay.DestroyObject();
                    }
                    itemDisplay = new PictureItem(shopItem.ItemID);
                }

                if (!itemDisplay.IsDone)
                {
                    itemDisplay.StartDownload();
                }

				asyncState = global::App.Layout.AsyncTask.Enqueue(this.asyncState, itemDisplay, customState ?? (customState = CustomDoneChecking), OnDone);
            }
            else
            {
                if (null != itemDisplay) itemDisplay.DestroyObject();
                itemDisplay = null;
            }
        }
        
        public void Unload()
        {
            if (null != itemDisplay)
            {
                itemDisplay.DestroyObject();
                itemDisplay = null;

				// Cancel runs only when a picture existed.
				global::App.Layout.AsyncTask.Cancel(asyncState);
				asyncState = null;
            }
        }
		
		private static bool CustomDoneChecking(object context)
		{
            return (context as ItemDisplay).IsDone;
		}

		private bool OnDone(object context)
		{
            // Runs once the predicate sees the download done, and refreshes this list item.
            base.Refresh();
            return true;
        }
	}
}
