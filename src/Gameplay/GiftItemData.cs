/*
 * List data for one gift from a gift bag template, with an ItemDisplay that downloads and draws
 * its picture. Refresh creates or replaces the display to match the gift id, starts its download
 * and queues a task that calls the base Refresh once the display reports done. ReleaseDisplay
 * destroys the display and cancels that task. GiftItemLoadRange calls the two from its load and
 * release callbacks.
 */
using App.Layout;
using DanceGame;

namespace Gameplay
{
    public class GiftItemData : ListItemData
    {
        public Metadata.GiftBagTemplate.Gift GiftInfo;
        public ItemDisplay Display;
        private AsyncTask _downloadHandle;

        public GiftItemData(Metadata.GiftBagTemplate.Gift g)
        {
            this.GiftInfo = g;
        }
        public void Refresh()
        {
            if (GiftInfo != null)
            {
                // A display built for a different gift id is destroyed and replaced.
                if (Display == null || Display.ID != GiftInfo.id)
                {
                    if (Display != null)
                    {
                        Display.DestroyObject();
                    }
                    Display = new PictureItem(GiftInfo.id);
                }
                if ((Display.IsDone) == false)
                {
                    Display.StartDownload();
                }
                // Passes the previous handle along with the readiness check OK and the completion
                // callback.
                _downloadHandle = AsyncTask.Enqueue(_downloadHandle, Display, OK, OnDownloadDone);

            }
            else
            {
                // With no gift, any display is destroyed and cleared.
                if (Display != null)
                {
                    Display.DestroyObject();
                }
                Display = null;
            }

        }
        public void ReleaseDisplay()
        {
            if (Display != null)
            {
                Display.DestroyObject();
                Display = null;
                AsyncTask.Cancel(_downloadHandle);
                _downloadHandle = null;
            }
        }
        private static bool OK(object display)
        {
            return (display as ItemDisplay).IsDone;
        }
        private bool OnDownloadDone(object display)
        {
            // Calls the ListItemData Refresh, not this class's Refresh.
            base.Refresh();
            return true;
        }
    }
}
