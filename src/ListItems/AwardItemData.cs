/*
 * Holds one award entry for a list row and manages the picture shown for its item. UpdateDisplay
 * keeps a PictureItem that matches the award's item id, starts its download if it is unfinished,
 * and queues an AsyncTask that polls IsDisplayDone and then calls OnDisplayReady, which refreshes
 * the row. Release destroys the picture and cancels that task. An item id of 0 means the award has
 * no picture, so any existing one is destroyed.
 */
using App.Layout;
using DanceGame;

namespace ListItems
{
    public class AwardItemData : ListItemData
    {
        public Metadata.OnlineActivityAwardConfig.Award Award;
        public ItemDisplay Display;
        private AsyncTask displayTask;

        public AwardItemData(Metadata.OnlineActivityAwardConfig.Award award)
        {
            Award = award;
        }

        public void UpdateDisplay()
        {
            if (Award.itemid != 0)
            {
                // A new picture is built only when there is none or the item id changed, so
                // repeated calls reuse a finished download.
                if (Display == null || Display.ID != Award.itemid)
                {
                    if (Display != null)
                    {
                        Display.DestroyObject();
                    }
                    Display = new PictureItem(Award.itemid);
                }
                if (!Display.IsDone)
                {
                    Display.StartDownload();
                }
                // The returned handle replaces the stored one, so Release can cancel whatever task
                // is pending.
                displayTask = AsyncTask.Enqueue(displayTask, Display, IsDisplayDone, OnDisplayReady);
            }
            else
            {
                if (Display != null)
                {
                    Display.DestroyObject();
                }
                Display = null;
            }
        }

        public void Release()
        {
            if (Display != null)
            {
                Display.DestroyObject();
                Display = null;
                AsyncTask.Cancel(displayTask);
                displayTask = null;
            }
        }

        private static bool IsDisplayDone(object target)
        {
            return (target as ItemDisplay).IsDone;
        }

        private bool OnDisplayReady(object target)
        {
            Refresh();
            return true;
        }
    }
}
