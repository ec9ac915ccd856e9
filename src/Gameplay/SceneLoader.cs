/*
 * Downloads scene asset bundles and loads the matching Unity levels, keeping one loader per scene
 * name and index in a static table. A full load runs as a coroutine: it loads the base level by
 * name and downloads the bundle for the indexed variant. Then it runs an optional pre-load
 * coroutine, adds the indexed level additively, calls back, marks the loader loaded and frees the
 * download. Other code reads progress, waits on isLoaded, and shows or hides the scene root found
 * by the bundle's main asset name.
 */
namespace Gameplay
{
    using DanceGame;
    using Activities;
    using ActivityControllers;
    using ListItems;
    using App.Layout;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    internal class SceneLoader
    {
        private string sceneName;
        private int sceneIndex;
        private WebItem download;
        private UnityEngine.Object mainAsset;
        private bool isLoaded;
        /// <summary>
        /// Last scene root found by SetVisible, kept so the root can be toggled again after it has
        /// been deactivated.
        /// </summary>
        private GameObject hiddenRoot;
        public SceneLoader(string name, int index)
        {
            sceneName = name;
            sceneIndex = index;
            download = null;
            mainAsset = null;
            isLoaded = false;
        }
        /// <summary>
        /// Keyed by the lowercased name followed by the index, so "Room", 2 and "room", 2 share the
        /// key "room2".
        /// </summary>
        private static Dictionary<string, SceneLoader> loaders = new Dictionary<string, SceneLoader>();

        /// <summary>
        /// Registers the loader if needed and only starts the bundle download; no level is loaded
        /// and isLoaded is untouched.
        /// </summary>
        public static void Load(string name, int index)
        {
            SceneLoader loader = SceneLoader.Find(name, index);
            if (loader == null)
            {
                loader = new SceneLoader(name, index);
                SceneLoader.loaders.Add(name.ToLower() + index.ToString(), loader);
            }
            loader.BeginDownload();
        }

        /// <summary>
        /// Does nothing until a download exists; otherwise it hands over to TakeMainAsset, which
        /// flags a download that is still running as cancelled.
        /// </summary>
        public static void Poll(string name, int index)
        {
            SceneLoader loader = SceneLoader.Find(name, index);
            if (loader != null && loader.download != null)
            {
                loader.TakeMainAsset();
            }
        }

        private void BeginDownload()
        {
            // A download already started is reused, so repeated loads don't start a second request
            // until ReleaseDownload clears it.
            if (download != null)
            {
                return;
            }
            // Example: name "Room", index 2 gives "scenes/room/room2.unity3d".
            string path = "scenes/" + sceneName.ToLower() + "/" + sceneName.ToLower() + sceneIndex + ".unity3d";
            download = Game.TryDownloadAssetBundle(path);
        }

        private void TakeMainAsset()
        {
            // Both a running and a failed download are flagged cancelled here; the main asset is
            // only taken from a finished, error-free one, and only the first time.
            if (!download.isDone || !download.noerror)
            {
                download.isCancelDownload = true;
            }
            else if (null == mainAsset)
            {
                mainAsset = download.assetBundle.mainAsset;
            }
        }

        private void ReleaseDownload()
        {
            if (download != null && download.isDone)
            {
                if (download.assetBundle != null)
                {
                    // Unload(false) frees the bundle but leaves objects already loaded from it,
                    // such as the main asset kept in mainAsset.
                    download.assetBundle.Unload(false);
                }
                // Runs only once the download is done, so a download still running is neither
                // disposed nor cleared.
                download.Dispose();
                download = null;
            }
        }

        /// <summary>
        /// Each listed UI counts toward the divisor even when it isn't loaded, adding 0, and the
        /// scene's own progress is one more term. Example: two names, one at 0.5 and one missing,
        /// with the scene at 1 give (0.5 + 1) / 3 = 0.5. A null array returns the scene progress
        /// alone.
        /// </summary>
        public float AverageWeight(string[] uiNames)
        {
            float total = 0f;
            float count = 0f;
            if (uiNames != null)
            {
                foreach (string uiName in uiNames)
                {
                    UiLoader ui = UiLoader.GetLoadedUi(uiName.ToLower());
                    if (ui != null)
                    {
                        total += ui.Progress;
                    }
                    count++;
                }
            }
            return (total + this.Progress()) / (count + 1f);
        }

        public static void LoadWithoutCallbacks(string name, int index)
        {
            SceneLoader.Load(name, index, null);
        }

        public static void Load(string name, int index, LoadedCallback callback)
        {
            SceneLoader.Load(name, index, callback, null);
        }

        public static void Load(string name, int index, LoadedCallback callback, PreLoadCallback preCallback)
        {
            WaitingHintPage.GetInstance().StartRoutine();
            Game.StartCoroutine(LoadRoutine(name, index, callback, preCallback));
        }

        /// <summary>
        /// The order matters: the base level loaded by name replaces the current one first. The
        /// indexed level is added on top of it only after the bundle download has finished and the
        /// pre-load coroutine has run.
        /// </summary>
        private static IEnumerator LoadRoutine(string name, int index, LoadedCallback callback, PreLoadCallback preCallback)
        {
            PlayerGuideManager.Instance().SuspendAllGuides();
            DialogManager.Instance().CloseTopLevelRoots();
            BackgroundMusicPlayer.Instance().SetMute(false);
            ChatMessenger.CancelVoice();
            Application.LoadLevel(name);
            UiLoader.ClearUiState();
            SceneLoader loader = SceneLoader.Find(name, index);
            if (loader == null)
            {
                loader = new SceneLoader(name, index);
                SceneLoader.loaders.Add(name.ToLower() + index.ToString(), loader);
            }
            // Cleared before the wait so WaitForLoad callers block until this run finishes, even
            // for a loader that finished an earlier load.
            loader.isLoaded = false;
            loader.BeginDownload();
            // Loops until the download is done, with or without an error: a failed one is
            // cancelled below, and the level and the callbacks still go on.
            while (!loader.download.isDone)
            {
                yield return null;
            }
            loader.TakeMainAsset();
            if (preCallback != null)
            {
                yield return Game.StartCoroutine(preCallback());
            }
            // For a PlayRoom scene with shadows enabled the additive level is skipped and only the
            // base level stays.
            if (!(name.Contains("PlayRoom") && SystemSettings.isShadowEnabled))
            {
                Application.LoadLevelAdditive(name + index.ToString());
                while (Application.isLoadingLevel)
                {
                    yield return null;
                }
            }
            if (callback != null)
            {
                callback();
            }
            // Set before the download is released, so Progress keeps returning 1 after download
            // becomes null.
            loader.isLoaded = true;
            loader.ReleaseDownload();
        }

        public static IEnumerator WaitForLoad(string name, int index)
        {
            Debug.Log("WaitLoading " + name + index.ToString());
            SceneLoader loader = SceneLoader.Find(name, index);
            if (loader == null)
            {
                Debug.Log("Load " + name + " first");
                yield break;
            }
            while (!loader.isLoaded)
            {
                yield return null;
            }
            // One more frame passes after isLoaded, so code after the wait runs at least a frame
            // after the callback.
            yield return null;
        }

        public static SceneLoader Find(string name, int index)
        {
            string key = name.ToLower() + index.ToString();
            SceneLoader loader;
            SceneLoader.loaders.TryGetValue(key, out loader);
            return loader;
        }

        /// <summary>
        /// Unloads each loader's bundle but keeps the loaders, their download objects and isLoaded
        /// as they are.
        /// </summary>
        public static void UnloadAll()
        {
            foreach (SceneLoader loader in SceneLoader.loaders.Values)
            {
                if (loader.download != null)
                {
                    loader.download.assetBundle.Unload(false);
                }
            }
        }

        private bool IsDownloadReady()
        {
            if (download == null)
            {
                return false;
            }
            return download.isDone && download.noerror;
        }

        /// <summary>
        /// Returns 1 once loaded, 0 before any download, and otherwise the download's own progress.
        /// </summary>
        public float Progress()
        {
            if (isLoaded)
            {
                return 1f;
            }
            if (download == null)
            {
                return 0f;
            }
            return download.progress;
        }

        public bool IsSceneActive()
        {
            if (null == mainAsset)
            {
                return false;
            }
            // The scene root is found by the bundle main asset's name, so this is false until
            // TakeMainAsset has stored that asset.
            GameObject sceneRoot = GameObject.Find(mainAsset.name);
            return NGUITools.GetActive(sceneRoot);
        }

        public void SetVisible(bool visible)
        {
            if (null == mainAsset)
            {
                return;
            }
            DebugLog.Log("!!!!!Scene Visible" + visible, new object[0]);
            GameObject sceneRoot = GameObject.Find(mainAsset.name);
            // GameObject.Find skips inactive objects, so once hidden the root is no longer found,
            // and the one remembered from the last call is used to show it again.
            if (sceneRoot == null)
            {
                sceneRoot = hiddenRoot;
            }
            hiddenRoot = sceneRoot;
            sceneRoot.SetActive(visible);
        }

        public delegate void LoadedCallback();

        public delegate IEnumerator PreLoadCallback();
    }
}
