/*
 * List data for a picture row that owns a lazily loaded ItemDisplay. Load replaces any current
 * display with a new PictureItem and starts its download when needed. It then queues a task that
 * refreshes the row once the display reports done. Unload destroys the display and cancels that
 * task. The range trigger calls these two methods as the row scrolls in and out.
 */
using UnityEngine;

namespace ActivityControllers
{
    public class PictureItemView : global::DanceGame.ListItemData
    {
        // using content
        public int pictureId;
        public string caption;
        public string description;
        public int index;
        public string tag;
        public int order;
        // end content
        public ItemDisplay pictureItem;
        global::App.Layout.AsyncTask task;
        static global::App.Layout.AsyncTask.TaskPredicate incomplete_checker = incomplete_call;

        public void Load()
        {
            // pictureId must be set before loading.
            global::App.Layout.DebugLog.Assert(pictureId != 0);
            if (pictureItem != null)
            {
                pictureItem.DestroyObject();
            }
            pictureItem = new PictureItem(pictureId);
            if (!pictureItem.IsDone)
            {
                pictureItem.StartDownload();
            }
           
            // The previous task handle goes into Enqueue, and the returned handle is kept so
            // Unload can cancel it.
            task = global::App.Layout.AsyncTask.Enqueue(task, pictureItem, incomplete_checker, SetupReady);
        }

        public void Unload()
        {
            if (pictureItem != null)
            {
                pictureItem.DestroyObject();
                pictureItem = null;

                global::App.Layout.AsyncTask.Cancel(task);
                task = null;
            }
        }
        // static method;
        public static ItemDisplay CreatePictureItem(int itemClassID)
        {
            ItemDisplay item = ItemDisplay.Create(itemClassID);
            return item;
        }
        static bool incomplete_call(System.Object k)
        {
            // Reports the display's IsDone.
            return (k as ItemDisplay).IsDone;
        }
        bool SetupReady(System.Object o)
        {
            Refresh();
            return true;
        }
    }
}
