/*
 * Loads song covers for music list rows as they near the view and frees them as they leave. The
 * constructor registers both callbacks with the proxy's preload range.
 */
using UnityEngine;
using Metadata;
using DanceGame;
using Gameplay;

namespace ListItems
{
	public class MusicCoverLoader : ListItemProxy
	{
		public MusicCoverLoader()
		{
			this.AddPreloadRange(2f, 2f, 1.5f, 1.5f, LoadCover, ReleaseCover);
		}

		private static bool LoadCover(ListItemProxy proxy)
		{
			MusicItem item = proxy.GetItemData() as MusicItem;
			// Skips rows whose cover is already set or whose musicId is not positive. When the
			// download finishes, the cover is cached, stored on the item and the row is redrawn.
			if (item != null && item.SongCover == null && item.song.musicId > 0)
			{
				MusicTemplate template = Template.GetValue(item.song.musicId) as MusicTemplate;
				AssetDownloader.Download(template.icon, delegate(WebItem webitem)
				{
					item.SongCover = TextureCache.AcquireFromWeb(webitem);
					proxy.RefreshItemUI();
				});
			}
			return true;
		}

		private static bool ReleaseCover(ListItemProxy proxy)
		{
			MusicItem item = proxy.GetItemData() as MusicItem;
			if (item != null && item.SongCover != null)
			{
				MusicTemplate template = Template.GetValue(item.song.musicId) as MusicTemplate;
				// The texture is released under the same template icon key that the download used.
				TextureCache.ReleaseEntry(template.icon);
				item.SongCover = null;
			}
			return true;
		}
	}
}
