/*
 * Base type for items that can be shown on an avatar or as a texture in a UI element. Create looks
 * an id up in ItemDisplayCache; on a miss, it builds one through ItemDisplayCreator and caches it.
 * Every Render overload funnels into one that starts the _Render coroutine. That coroutine waits
 * for IsDone, then for ModelTexture, and then puts the texture on a UITexture. Subclasses override
 * the download, generate, rotation and disposal hooks, whose defaults do nothing, report done, or
 * return this object.
 */
using System.Collections.Generic;

using UnityEngine;
using System.Collections;

using LANRAREL;


public abstract class ItemDisplay
{
    #region field
    public bool IsCancel
    {
        get;
        protected set;
    }

    public GameObject Model
    {
        get; protected set;
    }

    public int ID
    {
        get;
        protected set;
    }

    public int Pos
    {
        get; protected set;
    }

    public float Scale
    {
        get;
        protected set;
    }

    /// <summary>
    /// 挂件附加资源
    /// </summary>
    public WebItem AttachWebItem
    {
        get;
        protected set;
    }

    public string AttachFile
    {
        get;
        protected set;
    }

    public WebItem ModelTexture
    {
        get;
        protected set;
    }

    public Quaternion DefaultItemDisplayRotation
    {
        get
        {
            return _defaultItemDisplayRotation;
        }
        protected set
        {
            _defaultItemDisplayRotation = value;
        }
    }
    #endregion

    #region interface
    protected float _renderTargetScale;
    /// <summary>
    /// Default display rotation is -90 on x and 180 on y. Subclasses may replace it through
    /// DefaultItemDisplayRotation.
    /// </summary>
    private Quaternion _defaultItemDisplayRotation = Quaternion.Euler(-90, 180, 0);
    protected ItemDisplay()
    {
    }

    public static ItemDisplay Create(int id, LANRAREL.Common.Octets data)
    {
        // A cache hit returns a clone. On a miss the newly created object itself is both cached
        // and returned, so the first caller holds the cached prototype.
        ItemDisplay result = Gameplay.ItemDisplayCache.Get(id);
        if (result == null)
        {
            result = ItemDisplayCreator.Create(id);
            if (result != null)
            {
                Gameplay.ItemDisplayCache.Add(id, result);
            }
        }
        return result;
    }

    public static ItemDisplay Create(int id)
    {
        ItemDisplay result = Gameplay.ItemDisplayCache.Get(id);
        if (result == null)
        {
            result = ItemDisplayCreator.Create(id);
            if (result != null)
            {
                Gameplay.ItemDisplayCache.Add(id, result);
            }
        }
        return result;
    }

    /// <summary>
    /// 本对象被实例化为模型渲染对象时，对数据进行特殊处理，例如下载的路径信息存在data里
    /// 1-TrialCard
    /// </summary>
    public virtual void SetData(LANRAREL.Common.Octets data)
    {

    }

    public virtual bool IsDone
    {
        get
        {
            return true;
        }
    }

    public virtual float Progress
    {
        get
        {
            // Without a model texture the base reports 0 rather than 1.
            if (null == ModelTexture)
                return 0.0f;
            return ModelTexture.progress;
        }
    }

    public virtual void OnMouseHover()
    {

    }

    public virtual bool Compare(ItemDisplay itemDisplay)
    {
        if (itemDisplay == null)
        {
            return false;
        }
        // Two displays compare equal when their ids match, whatever their type.
        return (itemDisplay.ID == this.ID);
    }

    /// <summary>
    /// 当本对象的模型是apperential时， 将它的模型渲染到游戏对象win下的UITexture
    /// </summary>
    public void Render(GameObject win)
    {
        Render(win, DefaultItemDisplayRotation, DisplayDirection.Default);
    }

    public void Render(GameObject win, DisplayDirection dir)
    {
        Render(win, DefaultItemDisplayRotation, dir);
    }

    public void Render(GameObject win, Quaternion rotation, DisplayDirection dir)
    {
        // Uses Scale on all three axes.
        Render(win, new Vector3(Scale, Scale, Scale), rotation, dir);
    }

    public void Render(GameObject win, Vector3 scale, DisplayDirection dir)
    {
        // Takes the layer name from win's own layer.
        Render(win, LayerMask.LayerToName(win.layer), scale, DefaultItemDisplayRotation, dir);
    }

    public void Render(GameObject win, Vector3 scale, Quaternion rotation)
    {
        Render(win, scale, rotation, DisplayDirection.Default);
    }

    public void Render(GameObject win, Vector3 scale, Quaternion rotation, DisplayDirection dir)
    {
        Render(win, LayerMask.LayerToName(win.layer), scale, rotation, dir);
    }

    public void Render(GameObject win, string layer, Vector3 scale, Quaternion rotation, DisplayDirection dir)
    {
        UITexture tex = win.GetComponent<UITexture>();
        if (null != tex)
        {
            // Records the target's x scale for subclasses before rendering begins.
            _renderTargetScale = tex.transform.localScale.x;
        }

        // Rendering is asynchronous, so this returns before the texture is set.
        Game.StartCoroutine(_Render(win, layer, scale, rotation, dir));
    }

    public virtual void DestroyObject()
    {
        if (null != ModelTexture)
        {
            // Releases the cached texture by url and forgets it, so a later _Render exits at its
            // null check.
            Gameplay.TextureCache.ReleaseEntry(ModelTexture.url);
            ModelTexture = null;
        }
    }

    public virtual void CancelDownload()
    {

    }

    /// <summary>
    /// 销毁控件，清理状态
    /// </summary>
    public virtual void ClearState()
    {

    }

    public virtual ItemDisplay Clone()
    {
        // The base clone returns the same instance, so all cache callers share it.
        return this;
    }

    public virtual ItemDisplay SimpleClone()
    {
        return this;
    }

    public virtual void Generate(Gameplay.AvatarBuilder character, Metadata.WorldType world)
    {

    }

    public virtual void RotateAroundYAxis(float y)
    {
    }

    public virtual void SetRotation(Quaternion rotation)
    {
    }


    public virtual void StartDownload()
    {
        // Clears the cancel flag so IsDone may start downloads again.
        IsCancel = false;
    }

    public virtual void Dispose()
    {
        // Removes this object only if it is the instance stored in the cache.
        Gameplay.ItemDisplayCache.Remove(this);
    }

    protected virtual IEnumerator _Render(UnityEngine.GameObject win, string layer, UnityEngine.Vector3 scale, UnityEngine.Quaternion rotation, DisplayDirection dir)
    {
        // Yields one frame at a time. For subclasses whose IsDone starts downloads, this loop also
        // keeps them requested.
        while (!IsDone)
            yield return null;

        if (null == ModelTexture)
            yield break;

        while (!ModelTexture.isDone)
            yield return null;
        if (!ModelTexture.noerror)
            yield break;

        // Looks on win first, then in its children. Without a UITexture nothing is shown and win
        // is left as it is.
        UITexture uitex = win.GetComponent<UITexture>();
        if (null == uitex)
        {
            uitex = win.GetComponentInChildren<UITexture>();
            if (null == uitex)
                yield break;
        }

        Texture2D texture = Gameplay.TextureCache.AcquireFromWeb(ModelTexture);
        uitex.material.mainTexture = texture;

        // win is activated only after a texture has been assigned.
        win.SetActive(true);
    }
    #endregion
}
