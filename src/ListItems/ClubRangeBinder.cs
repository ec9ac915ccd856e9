/*
 * Connects a list item to the club controller's fetch queue: when the item enters its preload
 * range its index is queued for fetching, and when it leaves that range the index is dequeued.
 */
namespace ListItems
{
    using DanceGame;

    public class ClubRangeBinder : ListItemProxy
    {
        private ActivityControllers.ClubController clubController;

        public ClubRangeBinder() {
            this.clubController = UIControllerManager.GetUIController<ActivityControllers.ClubController>("UIClubMainController");
            base.AddPreloadRange(1f, 1f, 0f, 0f, new PreloadRange.RangeArriveDelegate(this.OnRangeArrive), new PreloadRange.RangeArriveDelegate(this.OnRangeLeave));
        }

        private bool OnRangeArrive(ListItemProxy item) {
            this.clubController.QueuePendingFetch(base.GetItemIndex());
            return true;
        }
        private bool OnRangeLeave(ListItemProxy item) {
            this.clubController.DequeuePendingFetch(base.GetItemIndex());
            return true;
        }
    }
}
