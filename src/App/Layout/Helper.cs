/*
 * Downloads a gzip-compressed binary UI description and fills static tables with element records
 * and optional root object names, grouped by level name. It then starts downloads for the atlas
 * and font bundles a level's elements need, and applies the elements to scene objects.
 * LoadUiInterfaces requests the description, and its callback parses it into the tables.
 * LoadLevelCoroutine starts a level's bundle downloads and registers them so that GetProgress and
 * IsLoaded can report on them. ApplyUiToLevel, called directly or through SetUiCoroutine, resolves
 * the level's root object and calls Set on each element. Bundle callbacks put loaded atlases and
 * fonts into AtlasCache and FontCache, where the elements look them up by name, and ReleaseAll
 * empties the tables and disposes the tracked downloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using UnityEngine;

namespace App.Layout
{
    public static class UiLoader2
    {
        /// <summary>
        /// Element records for each level name, kept in the order they were added; every lookup
        /// lowercases the requested level name before searching.
        /// </summary>
        static Dictionary<string, List<ElementInfo>> mDicUIData = new Dictionary<string, List<ElementInfo>>();
        /// <summary>
        /// Root object name for each level. ApplyUiToLevel prefers this name for GameObject.Find
        /// over climbing up from an element's path.
        /// </summary>
        static Dictionary<string, string> mUiRootNames = new Dictionary<string, string>();
        /// <summary>
        /// Bundle downloads started by LoadLevelCoroutine for each level. A missing entry means
        /// loading has not started, and an empty list means the level needed nothing and counts as
        /// fully loaded.
        /// </summary>
        static Dictionary<string, List<WebItem>> _uiWebItemDictionary = new Dictionary<string, List<WebItem>>();
        /// <summary>
        /// Downloads that ReleaseAll disposes and then removes.
        /// </summary>
        static Dictionary<string, WebItem> _languageItemDictionary = new Dictionary<string, WebItem>();

        /// <summary>
        /// Stores or replaces the root name under the lowercased key, so "Login" and "login" share
        /// one entry.
        /// </summary>
        public static void SetRootName(string _name, string _val)
        {
            _name = _name.ToLower();
            mUiRootNames[_name] = _val;
        }

        /// <summary>
        /// Appends the element to the level's list and creates the list on first use. A null
        /// element is ignored, and an element added twice appears twice and is later Set twice.
        /// </summary>
        public static void AddElement(string _strname, ElementInfo _uIInfo)
        {
            if (_uIInfo == null)
            {
                return;
            }

            _strname = _strname.ToLower();
            List<ElementInfo> _listUIInfo;
            mDicUIData.TryGetValue(_strname, out _listUIInfo);
            if (_listUIInfo == null)
            {
                _listUIInfo = new List<ElementInfo>();
                mDicUIData.Add(_strname, _listUIInfo);
            }

            _listUIInfo.Add(_uIInfo);
        }

        /// <summary>
        /// Empties the element and root-name tables only; tracked downloads and the atlas and font
        /// caches are left as they are, whereas ReleaseAll also disposes the downloads.
        /// </summary>
        public static void ClearCache()
        {
            mDicUIData.Clear();
            mUiRootNames.Clear();
        }

        /// <summary>
        /// Clears existing records before requesting, so elements added earlier through AddElement
        /// are dropped. The coroutine ends when the download completes, and parsing happens in
        /// callback.
        /// </summary>
        public static IEnumerator LoadUiInterfaces()
        {
            mDicUIData.Clear();
            string fileName = "interfaces/ui.txt";
            WebItem webitem = Game.TryDownload(fileName, callback, QueuePriority.Required);

            yield return webitem.WaitForDownload();
        }

        /// <summary>
        /// Inflates the whole download into memory, then reads UIInfo records back to back until
        /// the stream is used up. Each record's elements are appended to its level's list, and a
        /// non-empty root name replaces the one stored for that level. An exception is logged, and
        /// records read before it stay in the tables.
        /// </summary>
        static void callback(WebItem webitem)
        {
            try
            {
                using (var stream = new MemoryStream(webitem.bytes))
                {
                    using (var decompressionStream = new GZipInputStream(stream))
                    {
                        using (var memoryStream = new MemoryStream())
                        {
                            int readSize = 0;
                            // Copies in 4096-byte chunks until Read returns 0, which marks the end
                            // of the gzip data.
                            var buffer = new byte[4096];

                            while ((readSize = decompressionStream.Read(buffer, 0, buffer.Length)) != 0)
                            {
                                memoryStream.Write(buffer, 0, readSize);
                            }

                            // Rewinds so the reader starts at the first record rather than at the
                            // end position left by the copy loop.
                            memoryStream.Position = 0;

                            var reader = new BinaryReader(memoryStream);
                            // Each pass consumes one complete record because UIInfo.Load reads up
                            // to its own end marker, so this test only runs between records.
                            while (memoryStream.Position < memoryStream.Length)
                            {
                                var uiInfo = new UIInfo();
                                uiInfo.Load(reader);
                                if (!uiInfo.rootName.IsNullOrEmpty())
                                {
                                    mUiRootNames[uiInfo.name] = uiInfo.rootName;
                                }

                                List<ElementInfo> _listInfo;
                                mDicUIData.TryGetValue(uiInfo.name, out _listInfo);
                                if (null == _listInfo)
                                {
                                    _listInfo = new List<ElementInfo>();
                                    mDicUIData.Add(uiInfo.name, _listInfo);
                                }
                                foreach (var element in uiInfo.elements)
                                {
                                    _listInfo.Add(element);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.LogErrorFormatted("fname= {0}, error = {1}", new object[] { "interfaces/uitxt", ex });
            }
            // Placed after the try/catch so the download is disposed whether parsing succeeded or
            // failed.
            webitem.Dispose();
        }

        /// <summary>
        /// Registers a root for the level if none exists yet, then calls Set on each element in
        /// list order. A stored root name is looked up directly. Without one, the element's path is
        /// found and its topmost ancestor is used: a path to Canvas/Panel/Button finds Button,
        /// climbs twice and registers Canvas. The check repeats per element, so if one path is not
        /// found the next element's path is tried. Elements are still Set when no root was found,
        /// and they then attempt their own lookup.
        /// </summary>
        public static void ApplyUiToLevel(string nameScene)
        {
            nameScene = nameScene.ToLower();
            List<ElementInfo> _listEle;
            mDicUIData.TryGetValue(nameScene, out _listEle);
            if (_listEle != null)
            {
                foreach (var element in _listEle)
                {
                    if (!UIRootObjectMananger.ContainsKey(nameScene))
                    {
                        string _rootName;
                        mUiRootNames.TryGetValue(nameScene, out _rootName);
                        if (!_rootName.IsNullOrEmpty())
                        {
                            GameObject _obRoot = GameObject.Find(mUiRootNames[nameScene]);
                            if (null != _obRoot)
                            {
                                UIRootObjectMananger.Add(nameScene, _obRoot);
                            }
                        }
                        else
                        {
                            GameObject _obRoot = GameObject.Find(element.path);
                            // Climbs until the transform has no parent, which makes the top-level
                            // scene object the root.
                            while (null != _obRoot && null != _obRoot.transform.parent)
                            {
                                _obRoot = _obRoot.transform.parent.gameObject;
                            }
                            if (null != _obRoot)
                            {
                                UIRootObjectMananger.Add(nameScene, _obRoot);
                            }
                        }
                    }
                    element.Set(nameScene);
                }
            }
            

            // A level without elements can still have a named root registered, so later lookups by
            // level name find it.
            if ((_listEle == null || _listEle.Count == 0) && !UIRootObjectMananger.ContainsKey(nameScene))
            {
                string _rootName;
                mUiRootNames.TryGetValue(nameScene, out _rootName);
                if (!_rootName.IsNullOrEmpty())
                {
                    GameObject _obRoot = GameObject.Find(mUiRootNames[nameScene]);
                    if (null != _obRoot)
                    {
                        UIRootObjectMananger.Add(nameScene, _obRoot);
                    }
                }
            }
        }



        // ------------------------------------------------------------
        public static IEnumerator SetUiCoroutine(string levelName)
        {
            // Defers the work by one frame. Exceptions from ApplyUiToLevel are logged with type,
            // message and stack trace instead of ending the caller's coroutine.
            yield return null;

            try
            {
                ApplyUiToLevel(levelName);
            }
            catch (Exception e)
            {
                Debug.Log("error:when SetUI, " + e.GetType().ToString() + ":" + e.Message + "\r\n" + e.StackTrace);
            }
        }

        /// <summary>
        /// Starts a bundle download whose callback caches the loaded UIFont; callers skip a null
        /// result.
        /// </summary>
        static WebItem DownloadUIFont(string path)
        {
            var _item = Game.TryDownloadAssetBundle(path, LoadUIFontCallBack, QueuePriority.Required);
            return _item;
        }

        /// <summary>
        /// On success, stores the bundle's main asset as a Texture2D under the file name with its
        /// bundle part removed. An exception while adding is logged as the path not existing.
        /// </summary>
        static WebItem DownloadUITexture(string path)
        {
            var _item = Game.TryDownloadAssetBundle(path, webitem =>
            {
                if (webitem.noerror)
                {
                    try
                    {
                        Gameplay.TextureCache.AddTexture(NameFormatter.GetResNameWithoutBundle(webitem.filename), webitem.assetBundle.mainAsset as Texture2D);
                    }
                    catch
                    {
                        Debug.Log(path + " does not exist.");
                    }
                }
            }, QueuePriority.Required);
            return _item;
        }

        /// <summary>
        /// Starts a bundle download whose callback caches the loaded UIAtlas; callers skip a null
        /// result.
        /// </summary>
        static WebItem DownloadUIMatAndTex(string path)
        {
            var _item = Game.TryDownloadAssetBundle(path, LoadUIMatAndTexCallBack, QueuePriority.Required);
            return _item;
        }

        //-------------------------------------------------------------------------
        //-------------------res------------------
        public static IEnumerator LoadLevelCoroutine(string levelName, Metadata.Language language)
        {
            // Lowercases the level name so progress queries in any casing match. A level with no
            // records gets an empty list, which GetProgress and IsLoaded treat as complete.
            levelName = levelName.ToLower();
            List<ElementInfo> _list;
            mDicUIData.TryGetValue(levelName, out _list);

            if (_list == null)
            {
                _uiWebItemDictionary[levelName] = new List<WebItem>();
                yield break;
            }

            // The set keeps each returned item once, even if the same item comes back for several
            // elements, so the progress average is not skewed by repeats.
            var downloadItemSet = new HashSet<WebItem>();


            foreach (var info in _list)
            {
                var spriteInfo = info as SpriteInfo;
                if (spriteInfo != null)
                {
                    // Sprite atlases map to interfaces/ui/<atlas>.noesis. Fonts below use a
                    // per-language folder: language English with font "main" gives
                    // interfaces/uifonts/English/main.noesis.
                    string _ss = "interfaces/ui/" + spriteInfo.atlas + ".noesis";
                    WebItem _item = DownloadUIMatAndTex(_ss);
                    if (null != _item)
                    {
                        downloadItemSet.Add(_item);
                    }
                    continue;
                }

                var lableInfo = info as LableInfo;
                if (lableInfo != null)
                {
                    string _ss = "interfaces/uifonts/" + language.ToString() + "/" + lableInfo.fontName + ".noesis";
                    WebItem _item = DownloadUIFont(_ss);
                    if (null != _item)
                    {
                        downloadItemSet.Add(_item);
                    }
                    continue;
                }

                var texFontInfo = info as TextureFontInfo;
                if (texFontInfo != null)
                {
                    // Texture fonts load the atlas of their embedded sprite; if that sprite is not
                    // a SpriteInfo, nothing is downloaded for it.
                    var _sprite = texFontInfo.sprite as SpriteInfo;
                    if (_sprite != null)
                    {
                        string _ss = "interfaces/ui/" + _sprite.atlas + ".noesis";
                        WebItem _item = DownloadUIMatAndTex(_ss);
                        if (null != _item)
                        {
                            downloadItemSet.Add(_item);
                        }
                    }
                    continue;
                }
                // Elements matching none of the four checked types add no download.
                var uiRichtTxInfo = info as UIRichTextInfo;
                if (uiRichtTxInfo != null)
                {
                    string _ss = "interfaces/uifonts/" + language.ToString() + "/" + uiRichtTxInfo.fonttitle + ".noesis";
                    WebItem _item = DownloadUIFont(_ss);
                    if (null != _item)
                    {
                        downloadItemSet.Add(_item);
                    }
                    continue;
                }
            }

            // Registered before waiting so that GetProgress and IsLoaded can report while the
            // downloads are still running.
            _uiWebItemDictionary[levelName] = new List<WebItem>(downloadItemSet);

            foreach (var _item in downloadItemSet)
            {
                yield return _item.WaitForDownload();
            }

        }

        /// <summary>
        /// Averages progress over the level's items, counting a cancelled item as 1. For example,
        /// items at 1 and 0.5 plus one cancelled give (1 + 0.5 + 1) / 3 ≈ 0.83. Returns 0 before
        /// LoadLevelCoroutine has registered the level, and 1 when the level needed no downloads.
        /// </summary>
        public static float GetProgress(string levelname)
        {
            levelname = levelname.ToLower();
            var uiWebItemList = _uiWebItemDictionary.Get(levelname);
            if (uiWebItemList == null) return 0;

            if (uiWebItemList.Count == 0) return 1f;

            var progress = 0f;
            foreach (var item in uiWebItemList)
            {
                if (item.isCancelDownload)
                    progress += 1;
                else
                    progress += item.progress;
            }

            return progress / uiWebItemList.Count;
        }

        /// <summary>
        /// True only if every item is done and has no error. Unlike GetProgress, a failed item
        /// keeps this false even after it finishes.
        /// </summary>
        public static bool IsLoaded(string levelname)
        {
            levelname = levelname.ToLower();
            var uiWebItemList = _uiWebItemDictionary.Get(levelname);
            if (uiWebItemList == null) return false;
            if (uiWebItemList.Count == 0) return true;

            foreach (var item in uiWebItemList)
            {
                if (!item.isDone || !item.noerror) return false;
            }

            return true;
        }


        /// <summary>
        /// Disposes every tracked download, skipping null lists and items, before clearing the
        /// tables. The atlas and font caches are not emptied here.
        /// </summary>
        public static void ReleaseAll()
        {
            mDicUIData.Clear();
            mUiRootNames.Clear();

            foreach (var item in _uiWebItemDictionary)
            {
                if (item.Value != null)
                {
                    foreach (var uiwebitem in item.Value)
                    {
                        if (null != uiwebitem)
                        {
                            uiwebitem.Dispose();
                        }

                    }
                }

            }

            _uiWebItemDictionary.Clear();

            foreach (var item in _languageItemDictionary)
            {
                if (item.Value != null)
                    item.Value.Dispose();
            }
            _languageItemDictionary.Clear();
        }

        /// <summary>
        /// Skips failed downloads. A main asset that is not a UIFont becomes null through the
        /// as-cast, and AddFont ignores null.
        /// </summary>
        static void LoadUIFontCallBack(WebItem webitem)
        {
            if (webitem.noerror)
            {
                UIFont _atlas = webitem.assetBundle.mainAsset as UIFont;
                FontCache.AddFont(NameFormatter.GetResNameWithoutBundle(webitem.filename), _atlas);
            }
        }

        /// <summary>
        /// Skips failed downloads. A main asset that is not a UIAtlas becomes null and is only
        /// logged by AddAtlas.
        /// </summary>
        static void LoadUIMatAndTexCallBack(WebItem webitem)
        {
            if (webitem.noerror)
            {
                UIAtlas _atlas = webitem.assetBundle.mainAsset as UIAtlas;
                AtlasCache.AddAtlas(NameFormatter.GetResNameWithoutBundle(webitem.filename), _atlas);
            }
        }
    }

    /// <summary>
    /// Holds atlases loaded from UI bundles, keyed by lowercased name so that lookups ignore case.
    /// </summary>
    public static class AtlasCache
    {
        static readonly Dictionary<string, UIAtlas> _mAtlases = new Dictionary<string, UIAtlas>();

        /// <summary>
        /// Returns null for an empty name or an atlas that has not been added.
        /// </summary>
        public static UIAtlas GetAtlas(string name)
        {
            if (name.IsNullOrEmpty())
            {
                return null;
            }

            name = name.ToLower();
            UIAtlas atlas;
            _mAtlases.TryGetValue(name, out atlas);
            return atlas;
        }

        public static void AddAtlas(string _str, UIAtlas _atlas)
        {
            if (null == _atlas || _str.IsNullOrEmpty())
            {
                Debug.Log("atlas " + _str + " is null");
                return;
            }
            // In the editor, re-resolves the material's shader by name through Shader.Find,
            // replacing the instance that came with the bundle.
            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                var atlasShaderName = _atlas.spriteMaterial.shader.name;
                _atlas.spriteMaterial.shader = Shader.Find(atlasShaderName);
            }

            // Adding under an existing name replaces the earlier atlas.
            _mAtlases[_str.ToLower()] = _atlas;
        }

        /// <summary>
        /// Unlike GetAtlas, there is no empty-name check here, and a null name throws on ToLower.
        /// </summary>
        public static bool HasAtlas(string name)
        {
            return _mAtlases.ContainsKey(name.ToLower());
        }
    }

    /// <summary>
    /// Holds fonts loaded from UI bundles, keyed by lowercased name. Adding a font that carries a
    /// dynamic font also sets the game's FontUnicode, so the last such font added wins.
    /// </summary>
    public static class FontCache
    {
        static readonly Dictionary<string, UIFont> _mFonts = new Dictionary<string, UIFont>();

        public static UIFont GetFont(string name)
        {
            if (name.IsNullOrEmpty())
            {
                return null;
            }

            name = name.ToLower();
            UIFont font;
            _mFonts.TryGetValue(name, out font);

            return font;
        }

        /// <summary>
        /// Null fonts and empty names are ignored silently. In the editor the material's shader is
        /// re-resolved by name, and an existing entry with the same name is replaced.
        /// </summary>
        public static void AddFont(string _str, UIFont _atlas)
        {
            if (null == _atlas || _str.IsNullOrEmpty())
            {
                return;
            }
            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                var fontShaderName = _atlas.material.shader.name;
                _atlas.material.shader = Shader.Find(fontShaderName);
            }

            _mFonts[_str.ToLower()] = _atlas;
            if (_atlas.dynamicFont != null)
            {
                Game.Instance.FontUnicode = _atlas.dynamicFont;
            }
        }

        /// <summary>
        /// Returns the first font flagged dynamic in the dictionary's enumeration order, or null if
        /// none is flagged or the cache is empty.
        /// </summary>
        public static UIFont GetDynamicFont()
        {
            if (_mFonts.Count > 0)
            {
                foreach (var item in _mFonts)
                {

                    if (item.Value.isDynamic)
                        return item.Value;
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// A null name throws on ToLower.
        /// </summary>
        public static bool HasFont(string name)
        {
            return _mFonts.ContainsKey(name.ToLower());
        }
    }
}
