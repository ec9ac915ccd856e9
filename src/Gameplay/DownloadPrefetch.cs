/*
 * Reads the download list config and hands each listed item to PrefetchItem, which acts according
 * to the item's type. Asset bundles and camera animation bundles are queued at low priority
 * through Game.TryDownloadAssetBundle. Zipped notes go to the action timeline, and zipped projects
 * go to the dance director. Cache items do nothing, and unknown types log a warning. Only the
 * game-required entry point then starts a coroutine that waits on Game.WaitForDownload.
 */
using System;
using System.Collections;
using Activities;
using App.Layout;
using DanceGame;
using Metadata;

namespace Gameplay
{
	public static class DownloadPrefetch
	{
		public static void PrefetchGameRequired()
		{
			DownloadListConfig downloadListConfig = Config.Item<DownloadListConfig>();
			if (downloadListConfig != null)
			{
				DownloadListConfig.DownloadItem[] items_game_required = downloadListConfig.items_game_required;
				// ForEach hands every element to PrefetchItem in order, and PrefetchItem ignores
				// null elements.
				ExtendedEnumerable.ForEach<DownloadListConfig.DownloadItem>(items_game_required, DownloadPrefetch.PrefetchItem);
			}
			UnityEngine.Debug.Log("=====GameRequiredSnapshot");
			// Waiting runs as a coroutine, so this method returns before the downloads finish.
			Game.StartCoroutine(DownloadPrefetch.WaitForDownloads());
		}

		public static void PrefetchLoginRequired()
		{
			DownloadListConfig downloadListConfig = Config.Item<DownloadListConfig>();
			// As in the game-required path, the config itself is null-checked here.
			if (downloadListConfig != null && downloadListConfig.items_login_required != null)
			{
				DownloadListConfig.DownloadItem[] items_login_required = downloadListConfig.items_login_required;
				ExtendedEnumerable.ForEach<DownloadListConfig.DownloadItem>(items_login_required, DownloadPrefetch.PrefetchItem);
			}
			UnityEngine.Debug.Log("=====LoginRequiredSnapShot");
		}

		/// <summary>
		/// Yields the object returned by Game.WaitForDownload once, so the coroutine ends when that
		/// yield completes; no work follows it.
		/// </summary>
		private static IEnumerator WaitForDownloads()
		{
			yield return Game.WaitForDownload();
			yield break;
		}

		private static void PrefetchItem(DownloadListConfig.DownloadItem item)
		{
			if (item != null)
			{
				string fileName = item.fname;
				DownloadListConfig.ItemType type = item.type;
				switch (type)
				{
				// Cache entries need no request here, so nothing happens for them.
				case DownloadListConfig.ItemType.Cache:
					break;
				case DownloadListConfig.ItemType.CacheAssetBundle:
				{
					// Whitelisted bundles are always requested; others only when neither the main
					// nor the backup URL is cached at version 0.
					bool flag = WebItem.IsInWhiteList(fileName);
					if (!flag)
					{
						string url = Game.MakeUrl(fileName);
						string url2 = Game.MakeBackupUrl(fileName, false);
						// For example, if the main URL is cached at version 0, flag becomes false
						// and no request is made.
						flag = (!UnityEngine.Caching.IsVersionCached(url, 0) && !UnityEngine.Caching.IsVersionCached(url2, 0));
					}
					if (flag)
					{
						// A null callback means nothing extra runs for this bundle.
						Game.TryDownloadAssetBundle(fileName, null, QueuePriority.Low);
					}
					break;
				}
				case DownloadListConfig.ItemType.ZipNotes:
				{
					ActionTimeline actionTimeline = ActionTimeline.Instance;
					actionTimeline.LoadBundle(fileName);
					break;
				}
				case DownloadListConfig.ItemType.ZipProjects:
				{
					DanceDirector danceDirector = DanceDirector.GetInstance();
					danceDirector.LoadDanceZip(fileName);
					break;
				}
				case DownloadListConfig.ItemType.CameraAnimation:
					// Unlike the plain asset bundle case, this passes the clip provider's
					// LoadClips as the callback.
					Game.TryDownloadAssetBundle(fileName, new Action<WebItem>(AnimationClipProvider.GetInstance().LoadClips), QueuePriority.Low);
					break;
				default:
					// The file name and type are logged so the offending config entry can be
					// found.
					DebugLog.Warning("Invalid fname={0}, type={1}", new object[]
					{
						fileName,
						type.ToString()
					});
					break;
				}
			}
		}
	}
}
