/*
 * A list-item proxy that registers preload-range callbacks: one loads the bound ItemPictureSlots
 * pictures, one releases them, and one reports StopRequested.
 */
using DanceGame;

namespace ActivityControllers
{
	public class RangeArriveBehaviour : ListItemProxy
	{
		public bool StopRequested;

		public RangeArriveBehaviour()
		{
			AddPreloadRangeWithReady(2f, 2f, 1f, 1f, new PreloadRange.RangeArriveDelegate(Task_LoadPictures), new PreloadRange.RangeArriveDelegate(Task_ReleasePictures), new PreloadRange.RangeArriveDelegate(Task_CheckStopRequested));
		}

		private bool Task_CheckStopRequested(ListItemProxy task)
		{
			return this.StopRequested;
		}

		private bool Task_LoadPictures(ListItemProxy task)
		{
			(this.GetItemData() as ItemPictureSlots).LoadPictures();
			// Each load clears the flag, so a stop requested before this load no longer reads as
			// set.
			this.StopRequested = false;
			return true;
		}

		private bool Task_ReleasePictures(ListItemProxy task)
		{
			(this.GetItemData() as ItemPictureSlots).ReleasePictures();
			return true;
		}
	}
}
