/*
 * Starts a coroutine through Game that gets a WebItem from Game.TryDownloadAssetBundle, waits for
 * it and passes it to the callback only when it finished without error. An empty path, a null
 * callback, a null WebItem or a download error is logged, and in those cases the callback is never
 * called.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Gameplay
{
	public static class AssetDownloader
	{
		/// <summary>
		/// 根据路径读取文件
		/// </summary>
		/// <param name="path"> 文件路径 </param>
		/// <param name="callback"> 读取完成回调 </param>
		public static void Download(string path, Action<WebItem> callback)
		{
			// Validation happens inside the coroutine, so Download returns at once even for bad
			// input, and the callback runs in a later frame.
			Game.StartCoroutine(DownloadRoutine(callback, path));
		}

		private static IEnumerator DownloadRoutine(Action<WebItem> callback, string path)
		{
			if (string.IsNullOrEmpty(path) || callback == null)
			{
				UnityEngine.Debug.Log("download cancel [ path == null || callback == null ]");
				yield break;
			}

			WebItem webItem = Game.TryDownloadAssetBundle(path);
			if (webItem == null)
			{
				UnityEngine.Debug.Log("download error [" + path + "] webItem == null");
				yield break;
			}

			yield return webItem.WaitForDownload();

			if (!webItem.noerror)
			{
				UnityEngine.Debug.Log("download error [" + path + "] " + webItem.error);
			}
			else
			{
				if (callback != null)
				{
					callback(webItem);
				}
			}
		}
	}
}
