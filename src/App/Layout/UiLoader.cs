/*
 * Downloads UI scenes packed as asset bundles at paths of the form "interfaces/<name>.unity3d" and
 * assembles them into the running scene. DownloadInterfaces reads the list in ui.xml and fetches
 * priority-0 bundles up front. Every other listed path is recorded in two static sets so that
 * LoadLevelWithUis can fetch it on demand later. Both routes register one UiLoader per bundle path
 * in the static abDict. LoadLevel looks a loader up there, adds the scene additively, waits for
 * UiLoader2, then unloads the bundle. TrackProgress polls a group of loaders until every one of
 * them reports IsReady.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Mono.Xml;
using System.Collections.Generic;
namespace App.Layout
{
	/// <summary>
	/// Each instance tracks one UI bundle: its WebItem, the bundle's main asset, and whether the
	/// scene has been downloaded and later assembled.
	/// </summary>
	internal class UiLoader
	{
		/// <summary>
		/// Key is left unset here; only LoadLevelWithUis assigns it, so loaders built by
		/// DownloadInterfaces query UiLoader2 with a null Key.
		/// </summary>
		public UiLoader(Object mainAsset, WebItem download)
		{
			this.MainAsset = mainAsset;
			this.Download = download;
		}

		public Object MainAsset { get; private set; }

		public WebItem Download { get; private set; }

		/// <summary>
		/// Lowercased level name passed to UiLoader2.GetProgress and UiLoader2.IsLoaded.
		/// </summary>
		public string Key { get; private set; }

        /// <summary>
        /// Set only after the bundle has downloaded without error; LoadLevel refuses to assemble a
        /// loader while this is false and shows a network popup instead.
        /// </summary>
        public bool IsDownloaded { get; private set; }

        /// <summary>
        /// Set by LoadLevel once the scene is assembled, at the same point that Download is
        /// cleared, so Progress still reports 1 afterwards.
        /// </summary>
        public bool IsFinished { get; private set; }

        /// <summary>
        /// Weighted as 40% bundle download and 60% UiLoader2.GetProgress for the key, e.g. download 0.5 and UiLoader2.GetProgress
        /// 0.25 give 0.2 + 0.15 = 0.35; a finished loader always reports 1.
        /// </summary>
        public float Progress
        {
            get
            {
                if (this.IsFinished)
                {
                    return 1f;
                }
                if (this.Download == null)
                {
                    return 0f;
                }
                return this.Download.progress * 0.4f + UiLoader2.GetProgress(this.Key) * 0.6f;
            }
        }

        /// <summary>
        /// True only when the bundle finished without error and UiLoader2.IsLoaded agrees for the same key; a
        /// loader with no Download is never ready.
        /// </summary>
        public bool IsReady
        {
            get
            {
                if (this.Download == null)
                {
                    return false;
                }
                return this.Download.isDone && this.Download.noerror && UiLoader2.IsLoaded(this.Key);
            }
        }

        /// <summary>
        /// Waits until the list download has finished and every priority-0 bundle callback has run.
        /// Then, for each successful download, it runs UiLoader2's level coroutine and only
        /// afterwards registers the loader. Registration happens one bundle at a time, so
        /// GetLoadedUi finds a bundle only after its level coroutine has completed. Failed
        /// downloads are never registered.
        /// </summary>
        public static IEnumerator DownloadInterfaces()
        {
            List<UiLoader.DownloadedUi> uiws = new List<UiLoader.DownloadedUi>();
            bool downloadDone = false;
            int num = 0;
            // Clearing the shared sets and the dictionary makes a repeated call start from an
            // empty state instead of merging with an earlier list.
            UiLoader.needDownloadAssetBundles.Clear();
            UiLoader.needNotDownloadAssetBundles.Clear();
            UiLoader.abDict.Clear();
            Game.TryDownload("interfaces/ui.xml", delegate (WebItem web)
            {
                using (MemoryStream memoryStream = new MemoryStream(web.bytes))
                {
                    using (StreamReader reader = new StreamReader(memoryStream))
                    {
                        SmallXmlParser parser = new SmallXmlParser();
                        UiLoader.UiListParser handler = new UiLoader.UiListParser();
                        parser.Parse(reader, handler);
                    }
                }
                // paths and priorities are read by the same index, so each ui element needs both a
                // path and a priority attribute for them to stay aligned.
                for (int i = 0; i < UiLoader.UiListParser.paths.Count; i++)
                {
                    string text = UiLoader.UiListParser.paths[i];
                    // Priority 0 means download now. Any other value defers the path, for example
                    // priority 2 for "interfaces/a.unity3d" puts that path into both sets and
                    // starts no download.
                    if (UiLoader.UiListParser.priorities[i] == 0)
                    {
                        num++;
                        // text is declared inside the loop, so each callback captures its own path
                        // rather than the last one.
                        Game.TryDownloadAssetBundle(text, delegate (WebItem webitem)
                        {
                            // num is shared with the outer coroutine; each completed download
                            // lowers the count of pending priority-0 bundles by one.
                            num--;
                            uiws.Add(new UiLoader.DownloadedUi(webitem, text));
                        }, QueuePriority.c);
                    }
                    else
                    {
                        UiLoader.needDownloadAssetBundles.Add(text);
                        UiLoader.needNotDownloadAssetBundles.Add(text);
                    }
                }
                global::DanceGame.DialogManager.Instance().SetLevelPriorities(UiLoader.UiListParser.paths, UiLoader.UiListParser.priorities);
                // The flag is raised only after every priority-0 download has been queued, so the
                // wait loop below cannot see num at zero before the queue is filled.
                downloadDone = true;
                web.Dispose();
            });
            // Both conditions are needed. num is 0 before the list has arrived, and downloadDone
            // alone would let the loop exit while bundles are still pending.
            while (!downloadDone || num != 0)
            {
                yield return null;
            }
            foreach (UiLoader.DownloadedUi downloaded in uiws)
            {
                if (downloaded.webItem.noerror)
                {
                    UiLoader value = new UiLoader(downloaded.webItem.assetBundle.mainAsset, downloaded.webItem);
                    // The level is loaded under the resource name without the bundle prefix, in
                    // the game's current language, and is awaited before the loader is registered.
                    yield return Game.StartCoroutine(UiLoader2.LoadLevelCoroutine(NameFormatter.GetResNameWithoutBundle(downloaded.path), Game.Instance.language));
                    UiLoader.abDict.Add(downloaded.path, value);
                    value.IsDownloaded = true;
                }
            }
            yield break;
        }

	    /// <summary>
	    /// Ends at once when no loader is registered for the name. An existing root with no parent
	    /// is reactivated rather than loaded again. A loader that was never downloaded triggers the
	    /// weak-network popup. Otherwise the scene is added, the roots are started, and the bundle
	    /// is released.
	    /// </summary>
	    public static IEnumerator LoadLevel(string levelName)
	    {
            UiLoader ui = UiLoader.GetLoadedUi(levelName);
            if (ui == null)
            {
                yield break;
            }
            // A root counts as already assembled only while it is still top-level; a root that has
            // been parented elsewhere falls through to the other branches.
            if (UIRootObjectMananger.ContainsKey(levelName) && UIRootObjectMananger.GetRoot(levelName) != null && UIRootObjectMananger.GetRoot(levelName).transform != null && UIRootObjectMananger.GetRoot(levelName).transform.parent == null)
            {
                UIRootObjectMananger.GetRoot(levelName).SetActive(true);
                Debug.Log("Level:" + levelName + ", has already been assembled!");
            }
            else if (!ui.IsDownloaded)
            {
                UiLoader.ClearUiState();
                global::ListItems.SysMessageController.Popup(global::ActivityControllers.ErrorMessages.Instance().CommonStrings.weak_network, global::ListItems.PopupMessage.MessageBoxStyle.Default, true);
            }
            else
            {
                Debug.Log(" UIObject: Loading:" + levelName + "........");
                Application.LoadLevelAdditive(levelName);
                // The world type is captured before waiting so that a world change during UiLoader2.SetUiCoroutine can
                // be detected.
                var worldType = global::Gameplay.WorldBase.Current().WorldType();
                yield return Game.StartCoroutine(UiLoader2.SetUiCoroutine(levelName));
                // If the world changed while waiting, the new root is destroyed and unregistered
                // and the coroutine ends; the loader keeps its Download and IsFinished stays
                // false.
                if (global::Gameplay.WorldBase.Current().WorldType() != worldType)
                {
                    if (UIRootObjectMananger.ContainsKey(levelName))
                    {
                        GameObject root = UIRootObjectMananger.GetRoot(levelName);
                        if (root != null)
                        {
                            Object.DestroyImmediate(root);
                        }
                        UIRootObjectMananger.Remove(levelName);
                    }
                    yield break;
                }
                if (UIRootObjectMananger.ContainsKey(levelName))
                {
                    GameObject root2 = UIRootObjectMananger.GetRoot(levelName);
                    if (root2 != null)
                    {
                        // Passing true includes inactive children, so every IAlphaTarget under the
                        // root gets StartOnce, whether its object is active or not.
                        foreach (MonoBehaviour monoBehaviour in root2.GetComponentsInChildren<MonoBehaviour>(true))
                        {
                            IAlphaTarget target = monoBehaviour as IAlphaTarget;
                            if (target != null)
                            {
                                target.StartOnce();
                            }
                        }
                    }
                }
                WebItem webItem = ui.Download;
                if (webItem != null)
                {
                    if (webItem.assetBundle != null)
                    {
                        // Unload(false) frees the bundle's compressed data but keeps the objects
                        // already instantiated from it, which the assembled scene still uses.
                        webItem.assetBundle.Unload(false);
                    }
                    webItem.Dispose();
                }
                ui.IsFinished = true;
                ui.Download = null;
                Debug.Log("Level:" + levelName + ", has been assembled!");
            }
            yield break;
	    }

        /// <summary>
        /// Same as LoadLevelWithFlag with the progress bar on.
        /// </summary>
        public static IEnumerator LoadLevelWithBar(string levelName)
        {
            return UiLoader.LoadLevelWithFlag(levelName, true);
        }

        /// <summary>
        /// Runs LoadLevelWithUis with an empty companion list, so only the level's own loader is
        /// tracked when the bar is enabled.
        /// </summary>
        public static IEnumerator LoadLevelWithFlag(string levelName, bool progressBar)
        {
            return UiLoader.LoadLevelWithUis(levelName, progressBar, new string[0]);
        }

        public static void ClearUiState()
        {
        }

        /// <summary>
        /// Copies every deferred path from ui.xml into the download set, so that LoadLevelWithUis
        /// will fetch any of them.
        /// </summary>
        public static void MarkPreloadedReady()
        {
            foreach (string current in UiLoader.needNotDownloadAssetBundles)
            {
                UiLoader.needDownloadAssetBundles.Add(current);
            }
        }

        /// <summary>
        /// The name is used as given, not lowercased; LoadLevelWithUis passes an already lowercased
        /// name here.
        /// </summary>
        public static void MarkUiReady(string levelName)
        {
            UiLoader.needDownloadAssetBundles.Add("interfaces/" + levelName + ".unity3d");
        }

        /// <summary>
        /// The key is lowercased before lookup, for example "Shop" becomes
        /// "interfaces/shop.unity3d". The method returns null when nothing is registered under that
        /// key.
        /// </summary>
        public static UiLoader GetLoadedUi(string key)
	    {
            string key2 = "interfaces/" + key.ToLower() + ".unity3d";
            UiLoader result;
	        UiLoader.abDict.TryGetValue(key2, out result);
            return result;
	    }

		/// <summary>
		/// Both the lowercased key and the original-case key are checked, because the sets can hold
		/// paths in either casing: ui.xml paths keep their file casing, while MarkUiReady adds
		/// lowercased ones.
		/// </summary>
		public static IEnumerator LoadLevelWithUis(string levelName, bool progressBar, string[] uis)
		{
			string originalName = levelName;
			levelName = levelName.ToLower();
			string key = "interfaces/" + levelName + ".unity3d";
			string text = "interfaces/" + originalName + ".unity3d";
			if (!UiLoader.needDownloadAssetBundles.Contains(key) && !UiLoader.needDownloadAssetBundles.Contains(text))
			{
				// Without a download mark, the level is skipped if its root already exists or if
				// ui.xml never deferred it. Otherwise it is marked and downloaded now.
				if (UIRootObjectMananger.GetRoot(levelName) != null || (!UiLoader.needNotDownloadAssetBundles.Contains(key) && !UiLoader.needNotDownloadAssetBundles.Contains(text)))
				{
					Debug.Log("UI " + levelName + " does not exist or has been downloaded");
					yield break;
				}
				UiLoader.MarkUiReady(levelName);
			}
			// A fresh loader is registered under the lowercased key before the download starts,
			// replacing any earlier entry, so GetLoadedUi can find it mid-download.
			UiLoader ui = new UiLoader(null, null);
			ui.Key = levelName;
			UiLoader.abDict[key] = ui;
			Debug.Log("DownloadUI:Real Download UI:" + levelName);
			// UiLoader2's level coroutine starts in parallel with the bundle download; both are
			// awaited at the end.
			Coroutine routine = Game.StartCoroutine(UiLoader2.LoadLevelCoroutine(levelName, Game.Instance.language));
			WebItem item = Game.TryDownloadAssetBundle(key, delegate (WebItem web)
			{
				// On success, both key forms are removed from the download set, so a later call
				// takes the early exit. After a failure they remain, so a later call can try
				// again.
				if (web.noerror)
				{
					AssetBundle bundle = web.assetBundle;
					ui.MainAsset = bundle.mainAsset;
					ui.Download = web;
					UiLoader.needDownloadAssetBundles.Remove(key);
					UiLoader.needDownloadAssetBundles.Remove(text);
					ui.IsDownloaded = true;
				}
			}, QueuePriority.c);
			// The returned item is stored at once, so that Progress can report download progress
			// before the completion callback runs.
			ui.Download = item;
			// Tracking runs only when a bar is requested and the level is not "uiloadingsmall".
			// Empty names, names equal to the level and names with no registered loader are
			// dropped. The main loader is appended last.
			if (uis != null && progressBar && "uiloadingsmall" != levelName)
			{
				List<UiLoader> uillist = new List<UiLoader>();
				foreach (string name in uis)
				{
					if (!ExtendedString.IsNullOrEmpty(name) && name.ToLower() != levelName)
					{
						UiLoader ui2 = UiLoader.GetLoadedUi(name);
						if (ui2 != null)
						{
							uillist.Add(ui2);
						}
					}
				}
				uillist.Add(ui);
				Game.StartCoroutine(UiLoader.TrackProgress(uillist.ToArray()));
			}
			// The level coroutine is awaited first, then the bundle download.
			yield return routine;
			yield return item.WaitForDownload();
			Debug.Log("UI : " + levelName + " Downloaded successfully!");
			yield break;
		}

		/// <summary>
		/// Every 0.05 seconds, averages the loaders' Progress values; for example, loaders at 1 and
		/// 0.35 give 0.675. It stops once every loader reports IsReady.
		/// </summary>
		private static IEnumerator TrackProgress(UiLoader[] asw)
		{
			while (true)
			{
				float num = 0f;
				UiLoader[] array = asw;
				for (int i = 0; i < array.Length; i++)
				{
					UiLoader ui = array[i];
					num += ui.Progress;
				}
				num /= asw.Length;
				bool flag = true;
				UiLoader[] array2 = asw;
				for (int i = 0; i < array2.Length; i++)
				{
					UiLoader ui2 = array2[i];
					if (!ui2.IsReady)
					{
						flag = false;
					}
				}
				if (flag)
				{
					yield break;
				}
				yield return new WaitForSeconds(0.05f);
			}
		}

		/// <summary>
		/// Maps a full bundle path, such as "interfaces/shop.unity3d", to its loader; GetLoadedUi
		/// reads it and both download routes write it.
		/// </summary>
		private static Dictionary<string, UiLoader> abDict = new Dictionary<string, UiLoader>();

		/// <summary>
		/// Paths that LoadLevelWithUis is allowed to download; an entry is removed once its bundle
		/// arrives without error.
		/// </summary>
		private static HashSet<string> needDownloadAssetBundles = new HashSet<string>();

		/// <summary>
		/// Paths that ui.xml listed with a non-zero priority; MarkPreloadedReady copies them into
		/// the download set.
		/// </summary>
		private static HashSet<string> needNotDownloadAssetBundles = new HashSet<string>();

		/// <summary>
		/// Parse handler that collects the attributes of each "ui" element into static lists, which
		/// DownloadInterfaces reads right after parsing.
		/// </summary>
		private class UiListParser : SmallXmlParser.IContentHandler
		{
            public static List<string> paths = new List<string>();

            public static List<int> priorities = new List<int>();

            public static List<string> dialogs = new List<string>();

            public void OnStartParsing(SmallXmlParser parser)
            {
                // Clearing at the start of each parse makes a new ui.xml replace the previous path
                // and priority lists.
                paths.Clear();
                priorities.Clear();
            }

            public void OnEndParsing(SmallXmlParser parser)
            {
            }

            /// <summary>
            /// Attributes are matched by name and any others are ignored. int.Parse throws
            /// FormatException on a priority value that is not an integer.
            /// </summary>
            public void OnStartElement(string name, SmallXmlParser.IAttrList attrs)
            {
                if (name == "ui")
                {
                    string[] names = attrs.GetNames();
                    string[] values = attrs.GetValues();
                    for (int i = 0; i < names.Length; i++)
                    {
                        string text = names[i];
                        if (text == "path")
                        {
                            paths.Add(values[i]);
                        }
                        else if (text == "priority")
                        {
                            priorities.Add(int.Parse(values[i]));
                        }
                        else if (text == "dialogs")
                        {
                            dialogs.Add(values[i]);
                        }
                    }
                    // Pads dialogs with an empty string when an element has no dialogs attribute,
                    // keeping it aligned with paths by index.
                    if (dialogs.Count < paths.Count)
                    {
                        dialogs.Add(string.Empty);
                    }
                }
            }

            public void OnEndElement(string name)
            {
            }

            public void OnChars(string ch)
            {
            }

            public void OnIgnorableWhitespace(string s)
            {
            }

            public void OnProcessingInstruction(string name, string text)
            {
            }
        }

        /// <summary>
        /// Pairs a finished bundle download with its path until DownloadInterfaces has waited for
        /// all of them.
        /// </summary>
        private class DownloadedUi
        {
            public DownloadedUi(WebItem item, string uiPath)
            {
                this.webItem = item;
                this.path = uiPath;
            }

            public WebItem webItem;

            public string path;
        }
	}
}
