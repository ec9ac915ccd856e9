/*
 * Wraps a download that is shared through a static LRU cache of cached bundles keyed by file name,
 * so items asking for the same file reuse one download. CheckCreateWWW gets or creates the cache
 * entry, and the private TheCacheItem setter is where an item releases its old entry, takes a
 * reference on the new one and refreshes its download handle. Callers poll Handle, which runs the
 * callback or coroutine once the download is done and CheckMD5 passes, or asks the subclass to
 * reconnect otherwise. Items built from a request stay in CurrentWebItems until handled, while
 * Dispose and Retry detach from the cache entry and may evict it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using App.Layout;

using WW = UnityEngine.WWW;

public abstract class WebItem : IDisposable, IEquatable<WebItem>
{
    /// <summary>
    /// Items built from a DownloadRequest are added here and removed when isHandled becomes true;
    /// membership follows Equals, so it is by file name and cancel flag.
    /// </summary>
    public static readonly HashSet<WebItem> CurrentWebItems = new HashSet<WebItem>() ;
    /// <summary>
    /// Shared by every item and keyed by file name, with the capacity of 50 passed to the
    /// constructor.
    /// </summary>
    private static readonly lib.LRUCache _mWebCache = new lib.LRUCache(50) ;
    private static HashSet<string> _whiteList = new HashSet<string>() ;
    
    private WW _web = null ;
    private CachedBundle _theCacheItem = null; 

    private bool _isHandled = false ;
    private bool _unloadAllLoadedObjects = false ;
    private string _fname = null;
    private Action<WebItem> _handler = null ;
    private bool _isDisposed = false ;
    private Func<WebItem, IEnumerable> _handlerCoroutine = null ;
    
    /// <summary>
    /// A missing item matches a present one only when the present item's name variant is "orig";
    /// two nulls match, and two items match when their urls match.
    /// </summary>
    public static bool Compare(WebItem lt, WebItem rt)
    {
        if (null == lt && null != rt)
        {
            if( NameFormatter.GetVariant(rt.filename) == "orig")
                return true;
            else
                return false;
        }
        if (null != lt && null == rt)
        {
            if (NameFormatter.GetVariant(lt.filename) == "orig")
                return true;
            else
                return false;
        }
        if (null != lt && null != rt)
        {
            // url is empty until a download exists, so two items without downloads compare equal.
            if (lt.url != rt.url)
                return false;

            return true;
        }
        return true;
    }
    
    public WebItem(string fname, Action<WebItem> handler)
    {
        _fname = fname;
        _handler = handler;
    }
    public WebItem(DownloadRequest arg, Action<WebItem> handler)
    {
        _handler = handler;
        _CommonInitialize(arg);
    }
    public WebItem(DownloadRequest arg, Func<WebItem, IEnumerable> handler)
    {
        _handlerCoroutine = handler;
        _CommonInitialize(arg);
    }
    
    private void _CommonInitialize(DownloadRequest arg)
    {
        // Lowercasing makes request-built items whose keys differ only in case share one cache
        // entry and compare equal.
        _fname = arg.Key.ToLower();
        param1 = arg.Tag;
        isFnameMD5 = arg.IsRunning;

        // Set through the property so an attached entry would follow it; none is attached yet at
        // this point.
        unloadAllLoadedObjects = arg.IsEnabled;

        CurrentWebItems.Add(this);
    }
    ~WebItem()
    {
        Game.FinalizeObject( this);
    }

    #region IDisposable
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool isDisposing)
    {
        if (_isDisposed)
            return;

        // The entry is detached, which releases this item's reference, before asking whether it
        // can be unloaded and evicted.
        CachedBundle item = TheCacheItem;
        TheCacheItem = null;

        if (null != item)
            if (item.CanUnload())
            {
                item.Dispose();
                _mWebCache.Remove(_fname);
            }

        _isDisposed = true;
    }
    #endregion

    #region static
    public static void AddToWhiteList(string fname)
    {
        _whiteList.Add(fname);
    }
    public static void RemoveFromWhiteList( string fname)
    {
        _whiteList.Remove(fname);
    }
    public static bool IsInWhiteList( string fname)
    {
        return _whiteList.Contains(fname);
    }
    #endregion
    public CacheLocation GetLocation()
    {
        // With no download yet, attaches whatever the cache holds for this name, which takes a
        // reference on it.
        if (null == _web)
            TheCacheItem = _mWebCache.Get( _fname);
        
        if (isDone)
            return CacheLocation.Done;
        else if (_IsVersionCached())
            return CacheLocation.Cached;
        else
            return CacheLocation.NotCached;
    }

    //
    // Creates the WWW and manages its lifetime until Dispose is called.
    //
    public WW CheckCreateWWW()
    {
        if (null == _web)
        {
            // Gets the entry for this name from the cache, passing _CreateCacheItem as the
            // factory, and attaches it.
            TheCacheItem = _mWebCache.SetDefault( _fname, _CreateCacheItem);
            // Clearing the flag lets a disposed item be reused and lets WaitForDownload keep
            // waiting again.
            _isDisposed = false;
        }
        return _web;
    }

    //
    // Disposes of the web and allows it to be recreated.
    // This is called when a download error occurs and we want to retry.
    //
    public void Retry()
    {
        // Detaching releases this item's reference; removing the entry means the next
        // CheckCreateWWW builds a fresh download rather than reusing the failed one.
        TheCacheItem = null;

        _mWebCache.Remove( _fname);
        
        ++retryNumber;
    }
    
    //
    // Handles the WebItem by calling its handler once the download is done.
    //
    public bool Handle()
    {
        // A finished download that fails CheckMD5 is not handled; the subclass reconnects and the
        // item stays pending, so the caller keeps polling Handle.
        if (!isHandled && isDone &&!CheckMD5())
        {
            _Reconnect();
            return false;
        }
        else if (!isHandled && isDone)
        {
            // The plain handler takes priority; the coroutine handler is used only when no plain
            // handler is set.
            if (null != _handler)
            {
                try
                {
                    _handler(this);
                }
                catch (Exception e)
                {
                    // The exception is logged and swallowed, so isHandled is still set below and
                    // the handler is not run again.
                    DebugLog.LogErrorFormatted( "filename={0}, ex={1}", filename, e);
                }
            }
            else if (null != _handlerCoroutine)
            {
                try
                {
                    // Only exceptions thrown while creating and starting the enumerator are caught
                    // here, not ones raised later inside the coroutine.
                    Game.StartCoroutine(_handlerCoroutine(this).GetEnumerator());
                }
                catch (Exception e)
                {
                    DebugLog.LogErrorFormatted( "filename={0}, ex={1}", filename, e);
                }
            }

            // Setting this also removes the item from CurrentWebItems.
            isHandled = true;
        }

        return isHandled;
    }

    public virtual bool CheckMD5()
    {
        return true;
    }

    //
    // Waits while this web item is downloaded.
    //
    IEnumerator _lpfnWaitForDownload()
    {
        // Checks once per frame and ends on cancel, dispose or handle, not on isDone alone, so
        // something must still call Handle for the wait to finish.
        while( isCancelDownload == false && false == _isDisposed && false == isHandled)
        {
            yield return null;
        }
    }

    //
    // Waits while this web item is downloaded.
    //
    public Coroutine WaitForDownload()
    {
        return Game.StartCoroutine(_lpfnWaitForDownload());
    }
    
    public override string ToString()
    {
        return string.Format("Type={0}, filename={1}, retryNumber={2}, GetLocation()={3}, isDone={4}, isHandled={5}, web_error={6}, url={7}, isCancelDownload={8}", this.GetType().ToString(), filename, retryNumber.ToString(), GetLocation().ToString(), isDone.ToString(), isHandled.ToString(), error, url, isCancelDownload.ToString());
    }
    /// <summary>
    /// Uses only the file name, consistent with Equals, which also requires equal cancel flags; a
    /// null name hashes like an empty string.
    /// </summary>
    public override int GetHashCode()
    {
        if( null != _fname)
            return _fname.GetHashCode();

        return string.Empty.GetHashCode();
    }
    public bool Equals( WebItem right)
    {
        // An item without a name equals nothing through this overload.
        if (null == right || null == _fname)
            return false;

        if( isCancelDownload != right.isCancelDownload)
            return false;

        return _fname.Equals(right._fname);
    }
    public override bool Equals(object right)
    {
        if (object.ReferenceEquals(right, null))
            return false;

        if( object.ReferenceEquals( this, right))
            return true;
        
        WebItem webItem = right as WebItem;
        if (null != webItem)
            return this.Equals(webItem);

        return false;
    }
    
    //
    // Friend methods
    //
    protected abstract CachedBundle _CreateCacheItem();
    protected abstract bool _IsVersionCached();
    protected abstract void _Reconnect();
    
    //
    // Property
    //
    private CachedBundle TheCacheItem
    {
        get { return _theCacheItem; }
        set
        {
            // Each assignment releases the previous entry before taking the new one, so an item
            // holds at most one reference; assigning null detaches and clears _web.
            if (null != _theCacheItem)
                _theCacheItem.Release();

            _theCacheItem = null;
            _web = null;

            if (null != value)
            {
                _theCacheItem = value;

                _web = _theCacheItem.GetDownload();
                // The entry takes this item's unload setting each time it is attached.
                _theCacheItem.UnloadAllObjects = unloadAllLoadedObjects;
                
                _theCacheItem.AddRef();
            }
        }
    }
    public bool isHandled
    {
        get { return _isHandled; }
        set
        {
            _isHandled = value;

            if( true == value)
                CurrentWebItems.Remove(this);
        }
    }
    public bool unloadAllLoadedObjects 
    {
        get { return _unloadAllLoadedObjects; }
        set
        {
            _unloadAllLoadedObjects = value;

            if( null != _theCacheItem)
                _theCacheItem.UnloadAllObjects = value;
        }
    }

    public AudioClip GetAudioClip(bool threeD)
    {
        return _web != null? _web.GetAudioClip(threeD) : null;
    }
    public AudioClip GetAudioClip( bool threeD, bool stream)
    {
        return _web != null ? _web.GetAudioClip(threeD, stream) : null;
    }
    public AudioClip GetAudioClip( bool threeD, bool stream, AudioType audioType)
    {
        return _web != null ? _web.GetAudioClip(threeD, stream, audioType) : null;
    }
    public void LoadImageIntoTexture( Texture2D tex)
    {
        if (null != _web)
            _web.LoadImageIntoTexture(tex);
    }

    public void LoadUnityWeb()
    {
        if (null != _web)
            _web.LoadUnityWeb();
    }

    public string Text
    {
        // Text, bytes, texture and textureNonReadable dereference _web directly, so they require
        // an attached download.
        get{ return _web.text; }
    }
    public byte[] bytes
    {
        get{ return _web.bytes; }
    }
    public string error
    {
        // With no download this returns a message instead of null, so a null check on error treats
        // it as failed, and noerror is false too.
        get{ return _web != null ? _web.error : "_web is null"; }
    }
    public Texture2D texture
    {
        get{ return _web.texture; }
    }
    public Texture2D textureNonReadable
    {
        get{ return _web.textureNonReadable; }
    }
    public bool isDone
    {
        get{ return _web != null && _web.isDone ; }
    }
    public float progress
    {
        get{ return _web != null ? _web.progress : 0; }
    }
    public float uploadProgress
    {
        get{ return _web != null ? _web.uploadProgress : 0; }
    }
    public string url
    {
        // The file name is returned only while a download is attached; before CheckCreateWWW an
        // item named "a.bundle" reports an empty url.
        get { return _web != null ? _fname : string.Empty ; }
    }

    public AssetBundle assetBundle
    {
        // Reading the bundle marks the cache entry reserved; both the entry and the download must
        // be attached.
        get { _theCacheItem.IsReserved = true; return _web.assetBundle; }
    }
    public bool noerror
    {
        get { return (_web != null && null == _web.error); }
    }
    public string filename { get { return _fname; } }
    
    /// <summary>
    /// Counts calls to Retry.
    /// </summary>
    public int retryNumber { get; private set; }
    public float penaltyTime { get; set; }
    public bool isCancelDownload { get; set; }

    public enum CacheLocation {
		Done,
		Cached,
		NotCached
	};
    public bool isNullHandler { get { return null == _handler; } }

    public object param1 { get; private set; }
    public bool isFnameMD5 { get; set; }
}
