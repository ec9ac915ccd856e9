/*
 * Gets a texture for an asset path, from a shared cache when present or else by downloading its
 * asset bundle, and puts it on NGUI UITexture widgets. _loaded is set at once and cleared only
 * when a download fails, so HasLoaded means "not failed" rather than "ready"; readiness is a
 * non-null _texture. ApplyWhenReady polls through AsyncTask until the texture arrives or the load
 * fails, and Release cancels that task and hands the cache entry back.
 */
using Gameplay;
using UnityEngine;

namespace App.Layout
{
  public class TextureLoader
  {
    private Texture2D _texture;
    private AsyncTask _task;
    private string _path;
    private bool _downloading;
    private bool _released;
    private bool _needsRefresh;
    private bool _loaded;

    public TextureLoader(string path)
    {
      this._path = path;
      this.Load();
    }

    private void Load()
    {
      // A cache hit finishes loading here; a miss starts a download whose callback fills _texture
      // later.
      this._texture = TextureCache.AcquireCached(this._path);
      this.SetLoaded(true);
      if (!(this._texture == null))
        return;
      this._downloading = true;
      Game.TryDownloadAssetBundle(this._path, new System.Action<WebItem>(this.OnDownloaded));
    }

    public void ApplyTexture(UITexture texture)
    {
      // Three cases: a texture is present and is shown; the download is still running (HasLoaded
      // true, no texture) and the widget is left as it is; or the download failed and the widget
      // is hidden.
      if (this.IsRenderable() && this.HasLoaded())
      {
        texture.shader = Shader.Find("Unlit/Transparent Colored");
        texture.mainTexture = this._texture;
        // Set by OnDownloaded when the texture arrived through a download; the widget's GameObject
        // is switched off and on once, on the first apply after that.
        if (this._needsRefresh)
        {
          this._needsRefresh = false;
          texture.gameObject.SetActive(false);
          texture.gameObject.SetActive(true);
        }
        texture.alpha = 1f;
      }
      else
      {
        if (this.HasLoaded())
          return;
        texture.alpha = 0.0f;
      }
    }

    public void ApplyWhenReady(UITexture texture, TextureLoader.RenderCondition condition)
    {
      TextureLoader.RenderCondition canRender = condition;
      UITexture target = texture;
      target.alpha = 0.0f;
      // The widget stays hidden until IsRenderable turns true, which happens on arrival or on
      // failure; the condition is checked only then, and if it declines nothing is applied.
      this._task = AsyncTask.Enqueue(null, null, context => this.IsRenderable(), context =>
      {
        if (canRender == null || canRender())
          this.ApplyTexture(target);
        return true;
      });
    }

    public void Release()
    {
      if (this._task != null)
        AsyncTask.Cancel(this._task);
      // Only a loader that holds a texture releases a cache entry; _released makes a later
      // download callback dispose of its result instead of storing it.
      if (this._texture != null)
        TextureCache.ReleaseEntry(this._path);
      this._texture = null;
      this._released = true;
    }

    public bool MatchesPath(string path)
    {
      return this._path.Equals(path);
    }

    public static bool IsUsable(TextureLoader loader)
    {
      // Usable means not failed, with a texture in hand or a download still running, and not
      // reported stale by the cache.
      return loader != null && loader.HasLoaded() && (loader._downloading || !(loader._texture == null)) && !TextureCache.IsTextureStale(loader._path, loader._texture);
    }

    public bool SameAsset(TextureLoader other)
    {
      return other._path == this._path;
    }

    public bool IsRenderable()
    {
      if (!this.HasLoaded())
        return true;
      return this._texture != null;
    }

    public bool HasLoaded()
    {
      return this._loaded;
    }

    private void SetLoaded(bool loaded)
    {
      this._loaded = loaded;
    }

    private void OnDownloaded(WebItem item)
    {
      this._downloading = false;
      if (this._released)
      {
        item.Dispose();
      }
      else
      {
        // The cache is checked again because the same path may have been stored while this
        // download ran; in that case the downloaded item is dropped.
        this._texture = TextureCache.AcquireCached(this._path);
        if (this._texture != null)
        {
          this._needsRefresh = true;
          item.Dispose();
        }
        else if (ExtendedString.IsNullOrEmpty(item.error) && item.assetBundle != null && item.assetBundle.mainAsset != null)
        {
          this._texture = TextureCache.AcquireFromWeb(item);
          // Unload(false) frees the bundle but keeps the assets already loaded from it, so the
          // texture taken from it stays valid.
          item.assetBundle.Unload(false);
          item.Dispose();
          this._needsRefresh = true;
        }
        else
        {
          item.Dispose();
          this.SetLoaded(false);
        }
      }
    }

    public delegate bool RenderCondition();
  }
}
