/*
 * Reference-counts textures loaded from WebItem asset bundles, keyed by URL. GetTexture hands out
 * the shared Texture2D and raises its count. ReleaseTexture lowers the count and, at zero, adds
 * the entry to idleEntries with a timestamp while it stays in entries, so it can still be reused.
 * Once entries holds MaxCacheCount items, a new URL evicts the idle entry with the oldest
 * timestamp and destroys its texture. If no entry is idle, the cache grows past the limit.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gameplay
{
internal static class TextureCache2
{
    // 下载缓存机制
    private const int MaxCacheCount = 80;
    private static Dictionary<string, CacheEntry> idleEntries = new Dictionary<string, CacheEntry>();
    private static Dictionary<string, CacheEntry> entries = new Dictionary<string, CacheEntry>();

    private class CacheEntry
    {
        public Texture2D Texture;
        /// <summary>
        /// Starts at 1 to count the GetTexture call that creates the entry.
        /// </summary>
        public int RefCount = 1;
        public WebItem Source;
        public float LastUsedTime;

        public static CacheEntry Create(WebItem item)
        {
            CacheEntry entry = new CacheEntry();
            // Null when mainAsset is not a Texture2D.
            entry.Texture = item.assetBundle.mainAsset as Texture2D;
            entry.Source = item;
            return entry;
        }

        public CacheEntry()
        {
        }

        public void DestroyTexture()
        {
            UnityEngine.Object.Destroy(Texture);
            RefCount = 0;
            Texture = null;
            Source = null;
        }
    }

    public static Texture2D GetTexture(WebItem item, out bool created)
    {
        created = false;
        if (item == null || item.error != null)
        {
            return null;
        }
        CacheEntry entry = null;
        entries.TryGetValue(item.url, out entry);
        if (entry != null)
        {
            entry.RefCount++;
            if (entry.RefCount < 1)
            {
                UnityEngine.Debug.Log("WWW: " + item.url + " Alloc and Free does not match");
                return null;
            }
            // A reused entry leaves the idle set, so it cannot be evicted until it is released
            // again.
            if (idleEntries.ContainsKey(item.url))
            {
                idleEntries.Remove(item.url);
            }
            return entry.Texture;
        }
        // The out flag is true only when this call made a new entry, whether or not it evicted
        // one.
        created = true;
        if (entries.Count < MaxCacheCount)
        {
            entry = CacheEntry.Create(item);
            entries.Add(item.url, entry);
            return entry.Texture;
        }
        // For example, with the cache full and idle entries last released at times 5 and 12, the
        // entry from time 5 is destroyed and replaced.
        float oldest = float.MaxValue;
        foreach (var pair in idleEntries)
        {
            var p = pair.Value;
            if (p.LastUsedTime < oldest)
            {
                oldest = p.LastUsedTime;
                entry = p;
            }
        }

        // entry is still null from the failed lookup unless the loop found an idle entry.
        if (entry != null)
        {
            idleEntries.Remove(entry.Source.url);
            entries.Remove(entry.Source.url);
            entry.DestroyTexture();
            entry = CacheEntry.Create(item);
            entries.Add(item.url, entry);
            return entry.Texture;
        }
        entry = CacheEntry.Create(item);
        entries.Add(item.url, entry);
        return entry.Texture;
    }

    public static void ReleaseTexture(WebItem item)
    {
        if (item == null || item.error != null)
        {
            return;
        }
        CacheEntry entry;
        entries.TryGetValue(item.url, out entry);
        if (entry == null)
        {
            return;
        }
        entry.RefCount--;
        // LastUsedTime is set only here, when the count reaches zero, so eviction follows release
        // time.
        if (entry.RefCount <= 0 && !idleEntries.ContainsKey(item.url))
        {
            entry.LastUsedTime = Time.time;
            idleEntries.Add(item.url, entry);
        }
        // Keeps extra releases from pushing the count below zero.
        if (entry.RefCount < 0)
        {
            entry.RefCount = 0;
        }
    }
}
}
