/*
 * Holds two independent texture stores. The first is a reference-counted cache keyed by URL for
 * textures from finished WebItem downloads. Acquiring increments a count; ReleaseEntry decrements
 * it and parks entries that reach zero on a free list with their release time. Once 80 are cached,
 * new downloads evict the longest-parked entry, and textures stay loaded until evicted or cleared.
 * The second store is a plain lowercase-name map.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Gameplay {
    public class TextureCache {

        /// <summary>
        /// When the free list is empty, new entries are still added, so the cache can grow past
        /// this count.
        /// </summary>
        private const int MaxCount = 80;

        private static Dictionary<string, CacheEntry> m_Freelist = new Dictionary<string, CacheEntry>();
        private static Dictionary<string, CacheEntry> m_Assets = new Dictionary<string, CacheEntry>();

        /// <summary>
        /// Stale when the given texture is null, the URL is not cached, or the cached texture is a
        /// different object by instance id.
        /// </summary>
        public static bool IsTextureStale(string url, Texture2D asset) {

            return ((null == asset) || (!m_Assets.ContainsKey(url)) || (m_Assets[url].Texture.GetInstanceID() != asset.GetInstanceID()));
        }

        /// <summary>
        /// Only returns textures already cached and never creates one; a hit counts as a new
        /// reference and leaves the free list, so eviction cannot pick it.
        /// </summary>
        public static Texture2D AcquireCached(string url) {

            CacheEntry item = null;
            m_Assets.TryGetValue(url, out item);
            if (null != item) {    //资源存在            
                // The count can be negative here: two ReleaseEntry calls on a count of 1 leave -1,
                // the increment gives 0, and null is returned with the increment kept.
                ++item.RefCount;

                //判断引用计数的合法性
                if (item.RefCount < 1) {
                    Debug.Log("WWW: " + url + " Alloc and Free does not match");
                    return null;
                }

                //如果存在，则重置清除时间
                if (m_Freelist.ContainsKey(url)) {
                    m_Freelist.Remove(url);
                }

                return item.Texture;
            } else {
                return null;
            }
        }

        /// <summary>
        /// A hit behaves as AcquireCached. A miss with fewer than 80 entries adds the new download.
        /// At 80, the parked entry with the smallest LastUsedTime is destroyed and replaced; for
        /// entries released at 12s and 30s, the 12s one goes. With nothing parked, the new entry is
        /// added anyway.
        /// </summary>
        public static Texture2D AcquireFromWeb(WebItem web) {
            
            if (null == web) {
                return null;
            }
            
            CacheEntry item = null;
            var url = web.url;
            m_Assets.TryGetValue(web.url, out item);
            
            if (null != item) {    //资源存在            
                ++item.RefCount;

                //判断引用计数的合法性
                if (item.RefCount < 1) {
                    Debug.Log("WWW: " + url + " Alloc and Free does not match");
                    return null;
                }
                
                //如果存在，则重置清除时间
                if (m_Freelist.ContainsKey(url)) {
                    m_Freelist.Remove(url);
                }
                        
                return item.Texture;
            } else {     //资源不存在
                if (m_Assets.Count < MaxCount) {
                    // CreateFrom returns null for an unfinished or failed download, and then
                    // nothing is cached and null is returned.
                    item = CacheEntry.CreateFrom(web);
                    if (null == item) {
                        return null;
                    }
                    item.RefCount = 1;
                    m_Assets.Add(url, item);
                    return item.Texture;
                } else {

                    float minuts = float.MaxValue;
                    foreach (var entry in m_Freelist.Values) {
                        if (entry.LastUsedTime < minuts) {
                            item = entry;
                            minuts = entry.LastUsedTime;
                        }
                    }

                    if (item != null) {
                        // The evicted entry leaves both maps before it is destroyed; if the new
                        // download then fails, the cache ends one entry smaller.
                        m_Freelist.Remove(item.Url);
                        m_Assets.Remove(item.Url);

                        item.Destroy();
                        // The reference count starts at 1, as in the under-capacity path.
                        item = CacheEntry.CreateFrom(web);
                        if (null == item) {
                            return null;
                        }
                        item.RefCount = 1;
                        m_Assets.Add(url, item);
                        return item.Texture;

                    } else {
                        item = CacheEntry.CreateFrom(web);
                        if (null == item) {
                            return null;
                        }
                        item.RefCount = 1;
                        m_Assets.Add(url, item);
                        return item.Texture;
                    }

                }
            }
        }

        /// <summary>
        /// Unknown URLs are ignored. The first drop to zero or below clamps the count to 0, stamps
        /// Time.time and parks the entry. Later releases keep decrementing below zero without
        /// parking it again.
        /// </summary>
        public static void ReleaseEntry(string url) {
            CacheEntry item = null;
            m_Assets.TryGetValue(url, out item);
            if (null == item)
                return;

            --item.RefCount;
            if ((item.RefCount <= 0) && (!m_Freelist.ContainsKey(url))) {
                item.RefCount = 0;
                item.LastUsedTime = Time.time; //记录资源的失去引用时间
                m_Freelist.Add(url, item); //加入到释放链
            }
        }

        /// <summary>
        /// Destroys every cached texture, including ones still referenced, and empties both maps.
        /// </summary>
        public static void ClearCache() {
            foreach (var pair in m_Assets) {
                var tmp = pair.Value;
                tmp.Destroy();
            }

            m_Assets.Clear();
            m_Freelist.Clear();
        }

        private static readonly Dictionary<string, Texture2D> _mTextures = new Dictionary<string, Texture2D>();

        /// <summary>
        /// Names are lowercased on both store and lookup, so a texture added as "Icon" is found by
        /// "ICON"; a name rejected by IsNullOrEmpty yields null.
        /// </summary>
        public static Texture2D GetTexture(string _texname)
        {
            if (_texname.IsNullOrEmpty())
            {
                return null;
            }

            _texname = _texname.ToLower();
            Texture2D tex;
            _mTextures.TryGetValue(_texname, out tex);
            return tex;
        }

        /// <summary>
        /// Overwrites any texture already stored under the lowercased name; a null texture is
        /// ignored.
        /// </summary>
        public static void AddTexture(string _texname, Texture2D _tex)
        {
            if (null == _tex || _texname.IsNullOrEmpty())
            {
                return;
            }

            _mTextures[_texname.ToLower()] = _tex;
        }

        public static bool HasTexture(string name)
        {
            return _mTextures.ContainsKey(name.ToLower());
        }

        private class CacheEntry {
            public Texture2D Texture;
            public string Url;
            public int RefCount;           //引用计数
            public float LastUsedTime;

            /// <summary>
            /// Only a finished download without error becomes an entry. Its texture is the bundle's
            /// main asset cast to Texture2D, which is null if the asset is another type. The count
            /// starts at 0 and callers set it.
            /// </summary>
            public static CacheEntry CreateFrom(WebItem web) {

                if (web.isDone && string.IsNullOrEmpty(web.error)) {
                    CacheEntry entry = new CacheEntry();
                    entry.LastUsedTime = 0; //记录资源的失去引用时间
                    entry.RefCount = 0;
                    entry.Url = web.url;
                    entry.Texture = (web.assetBundle.mainAsset as Texture2D);

                    return entry;
                }

                return null;
            }

            //删除，1.引用计数为0， 2.缓冲池数量超过限制
            public void Destroy() {
                // The second argument allows destroying the texture even when it is an asset.
                Object.DestroyImmediate(Texture, true);
                RefCount = 0;
                Texture = null;
            }

        }

    }
}
