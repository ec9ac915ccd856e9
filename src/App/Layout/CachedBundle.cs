/*
 * Wraps a Unity WWW download as a reference-counted cache entry: callers pair AddRef with Release,
 * and Dispose frees the download only when the count is zero and the file name was not whitelisted
 * at construction. For bundle entries that finished without error, the loaded AssetBundle is
 * unloaded first, passing UnloadAllObjects through.
 */
using System;
using System.Threading;
using UnityEngine;
#pragma warning disable 0169, 0414, 0219

namespace App.Layout
{
    public class CachedBundle : IDisposable, ICachedDownload
    {
        public bool IsReserved;
        public bool UnloadAllObjects;
        private WWW download;
        private bool isBundle;
        private int counter;
        /// <summary>
        /// Set once in the constructor, so later whitelist changes do not affect this entry.
        /// </summary>
        private bool isInWhiteList;
        private bool disposed;
        private string fileName;
        public CachedBundle(WWW www, string name, bool bundle)
        {
            download = www;
            isBundle = bundle;
            isInWhiteList = WebItem.IsInWhiteList(name);
            fileName = name;
        }

        public void Dispose()
        {
            this.Dispose2(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose2(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            // When references remain or the name is whitelisted, the download is kept, yet
            // disposed is still set below, so later Dispose calls leave it untouched.
            if (download != null && this.CanUnload())
            {
                if (isBundle && download.isDone && download.error == null)
                {
                    AssetBundle bundle = download.assetBundle;

                    if (null != bundle)
                    {
                        bundle.Unload(UnloadAllObjects);
                    }
                }
                download.Dispose();
                download = null;
            }
            this.disposed = true;
        }

        public void AddRef()
        {
            // Interlocked keeps concurrent AddRef and Release calls from losing counts.
            Interlocked.Increment(ref counter);
        }

        public void Release()
        {
            Interlocked.Decrement(ref counter);
        }

        public bool CanUnload()
        {
            return counter == 0 && !isInWhiteList;
        }

        public override string ToString()
        {
            return string.Format("_filename ={0}, _isBundle={1}, _counter={2}, _isInWhiteList={3}, url={4}", this.fileName, this.isBundle.ToString(), this.counter.ToString(), this.isInWhiteList.ToString(), this.download.url);
        }

        public WWW GetDownload()
        {
            return this.download;
        }
    }
}
