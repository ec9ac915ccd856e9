/*
 * Proxy that ties a list item's picture to a preload range: entering the range calls Load on the
 * item data, and leaving it calls Unload.
 */
using UnityEngine;

namespace ListItems
{
	/// <summary>
	/// 为<see cref="ItemPictureController"/>注册预加载范围：进入范围时开始下载，离开范围时取消下载。
	/// </summary>
	public class PickupRangeController : global::DanceGame.ListItemProxy
	{
		private const float K_DOWNLOADRANGE = 4f;

		public PickupRangeController()
		{
			AddPreloadRange(1f, 2f, 1f, 1f,
				new global::DanceGame.ListItemProxy.PreloadRange.RangeArriveDelegate(RequestAdd),
				new global::DanceGame.ListItemProxy.PreloadRange.RangeArriveDelegate(RequestRemove));
		}

		private bool RequestAdd(global::DanceGame.ListItemProxy threadT)
		{
            // The item data must be an ItemPictureController. Both handlers return true.
            var val = GetItemData() as ItemPictureController;
            val.Load();
            return true;
		}

        private bool RequestRemove(global::DanceGame.ListItemProxy threadT)
        {
            var val = GetItemData() as ItemPictureController;
            val.Unload();
            return true;
        }
	}
}
