/*
 * List row proxy that loads its picture when the row enters a preload range and unloads it when
 * the row leaves. The bound item data must be a PictureItemView. The range values are passed to
 * AddPreloadRange as given.
 */
using UnityEngine;

namespace ActivityControllers
{
    public class ItemPictureRangeTrigger : global::DanceGame.ListItemProxy
    {
        public ItemPictureRangeTrigger() : base()
        {
            AddPreloadRange(
                1f,
                2f,
                1f,
                1f,
                new PreloadRange.RangeArriveDelegate(OnEnterRange),
                new PreloadRange.RangeArriveDelegate(OnExitRange)
                );
        }
        bool OnEnterRange(global::DanceGame.ListItemProxy z)
        {
            PictureItemView local_controller = GetItemData() as PictureItemView;
            local_controller.Load();
            return true;
        }
        bool OnExitRange(global::DanceGame.ListItemProxy z)
        {
            PictureItemView local_controller = GetItemData() as PictureItemView;
            // Unload frees the display and cancels its pending task.
            local_controller.Unload();
            return true;
        }
    }
}
