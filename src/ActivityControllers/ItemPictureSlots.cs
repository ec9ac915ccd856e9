/*
 * Tracks up to three picture slots, each tied to an inventory position and its downloaded item
 * picture. LoadPictures refreshes each slot's display and queues an async task that polls
 * IsLoaded. Once every display is done, OnLoaded refreshes the row. ReleasePictures destroys the
 * displays and cancels the task.
 */
using UnityEngine;
namespace ActivityControllers
{
	public class ItemSlot
    {
        public int slotIndex;
        public ItemDisplay itemDisplay;
        public void ClearDisplay() {
            if(itemDisplay != null)
                itemDisplay.DestroyObject();
            itemDisplay = null;
        }
        public void RefreshDisplay()
        {
            // The display is rebuilt when the item at the slot's position has a different ID, and
            // destroyed when the position is empty.
            IvtrItem item = Game.Instance.Inventory.GetItemAt(this.slotIndex);
            if (item != null)
            {
                if (itemDisplay != null)
                {
                    if (itemDisplay.ID != item.ID)
                    {
                        itemDisplay.DestroyObject();
                        itemDisplay = null;
                    }
                }
                if (itemDisplay == null)
                    itemDisplay = new PictureItem(item.ID);
                // A download is started only while the picture is not yet done.
                if (!itemDisplay.IsDone)
                    itemDisplay.StartDownload();
            }
            else
            {
                if (itemDisplay != null)
                    itemDisplay.DestroyObject();
                itemDisplay = null;
            }
        }

        public void ReleaseDisplay()
        {
            IvtrItem item = Game.Instance.Inventory.GetItemAt(this.slotIndex);
            if (itemDisplay != null)
            {
                itemDisplay.DestroyObject();
                itemDisplay = null;
            }
            return;
        }
    }
	// 下载图标数据。
	public class ItemPictureSlots : DanceGame.ListItemData {
        public const int SlotCount = 3;

        private global::App.Layout.AsyncTask task;

        public ItemSlot[] slots = new ItemSlot[ItemPictureSlots.SlotCount];
        protected override void OnVisibilityChanged(bool isOpen) {
             // Displays are cleared when an inactive row becomes visible, before the base handling
             // runs.
             if(base.IsActive() == false && isOpen) {
                for(int i = 0; i < slots.Length; i++) {
                    if(slots[i] != null)
                        slots[i].ClearDisplay();
                }
            }
            base.OnVisibilityChanged(isOpen);
        }

        public void LoadPictures() {
            for(int i = 0; i < slots.Length; i++) {
                if(slots[i] != null)
                    slots[i].RefreshDisplay();
            }
            // The previous task is passed along, and this row becomes the target handed to
            // IsLoaded and OnLoaded.
            task = global::App.Layout.AsyncTask.Enqueue(task, this, IsLoaded, OnLoaded);
        }

        public int FindFreeSlot() {
            for(int i = 0; i < SlotCount; i++) {
                if(slots[i] == null)
                    return i;
            }
            // Minus one means all three slots are taken.
            return -1;
        }

        public void ReleasePictures() {
            for(int i = 0; i < slots.Length; i++) {
                if(slots[i] != null)
                    slots[i].ReleaseDisplay();
            }
            // Cancelling keeps OnLoaded from refreshing the row after its pictures are gone.
            global::App.Layout.AsyncTask.Cancel(task);
            task = null;
        }

		private static bool IsLoaded(object target) {
            bool checkReady = true;
            // Empty slots and slots without a display count as ready. Slots holding a done
            // display, no display and a downloading display give false.
            for (int i = 0; i < ItemPictureSlots.SlotCount; i++)
            {
                //没有图片加载完成的话，下一个阶段就不上图了。
                if ((target as ItemPictureSlots).slots[i] != null && (target as ItemPictureSlots).slots[i].itemDisplay != null && !(target as ItemPictureSlots).slots[i].itemDisplay.IsDone)
                   checkReady = false;
            }
            return checkReady;
        }
		private static bool OnLoaded(object target) {
            (target as ItemPictureSlots).Refresh();
            return true;
        }
	}
}
