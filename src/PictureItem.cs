/*
 * Shows an item's icon as a flat texture instead of a model. The constructor looks up the item
 * template and picks the icon path, falling back to a default icon when the template has no icon
 * name. It then takes the texture from TextureCache, or starts an asset bundle download whose
 * callback fills the texture and clears ModelTexture. IsDone is true once no download is pending,
 * and _Render waits for that before assigning the texture to the window's UITexture. DestroyObject
 * releases the cache entry, cancels any download, and marks the object destroyed so a late
 * callback leaves the texture unset.
 */
using UnityEngine;
using System.Collections;
using App.Layout;
using Gameplay;
using Metadata;

public class PictureItem : ItemDisplay
{
    private const string _defaultIcon = "itemimages/DefaultItemIcon.unity3d";
    private bool _destroyed = false;
    private string url;

    public PictureItem(int id)
    {
        _itemTemp = Template.GetValue(id) as IvtrItemTemplate;

        // For an unknown id the constructor stops here, so ID, gender and rotation are not set and
        // no texture is requested.
        if (_itemTemp == null)
        {
            return;
        }

        string path = _defaultIcon;

        if (_itemTemp.boy_icon_name == null)
        {
            url = _defaultIcon;
        }
        else
        {
            url = _itemTemp.boy_icon_name;
            path = _itemTemp.boy_icon_name;
        }
        texture = Gameplay.TextureCache.AcquireCached(url);
        if (texture == null)
        {
            if (string.IsNullOrEmpty(path))
            {
                ModelTexture = null;
            }
            else
            {
                // The callback clears ModelTexture in every case, so IsDone turns true even after
                // a failed or cancelled download. It unloads the bundle while keeping loaded
                // assets, then disposes the web item.
                ModelTexture = Game.TryDownloadAssetBundle(path, delegate (WebItem obj)
                {
                    if (obj != null)
                    {
                        if (obj.noerror && !_destroyed)
                        {
                            texture = Gameplay.TextureCache.AcquireFromWeb(obj);
                            obj.assetBundle.Unload(false);
                        }
                        obj.Dispose();
                    }
                    ModelTexture = null;
                });
            }
        }

        _gender = Gender.Male;
        ID = id;
        DefaultItemDisplayRotation = Quaternion.Euler(0, 0, 0);
    }

    public void SetGender(Gender gender)
    {
        if (gender != _gender)
        {
            _gender = gender;
        }
    }

    public override void CancelDownload()
    {
        IsCancel = true;
    }

    protected override IEnumerator _Render(GameObject win, string layer, Vector3 scale, Quaternion rotation, DisplayDirection dir)
    {
        if (null == win.GetComponent<UITexture>())
        {
            // A UITexture added here is remembered so DestroyObject can make it transparent.
            _tempTexture = win.AddComponent<UITexture>();
        }
        win.SetActiveDeeply(true);
        if (texture == null)
        {
            while (ModelTexture != null)
            {
                yield return null;
            }
            // The download ended without a texture, so the window is made fully transparent and
            // the state is logged.
            if (texture == null)
            {
                win.GetComponent<UITexture>().alpha = 0;
                DebugLog.LogErrorFormat("ModelTexture ={0}, ModelTexture.error={1}", ModelTexture, ModelTexture!=null?ModelTexture.error:null);
                yield break;
            }
        }
        if (texture == null)
        {
            win.GetComponent<UITexture>().alpha = 0;
        }
        else
        {
            win.GetComponent<UITexture>().shader = Shader.Find("Unlit/Transparent Colored");
            win.GetComponent<UITexture>().mainTexture = texture;
            win.GetComponent<UITexture>().color = Color.white;
            yield return null;
            win.SetActive(false);
            win.SetActive(true);
        }
    }

    public override void DestroyObject()
    {
        if (texture != null)
        {
            // The cache entry is released under the same url key it was acquired with.
            Gameplay.TextureCache.ReleaseEntry(url);
            texture = null;
        }
        if (ModelTexture != null)
        {
            ModelTexture.isCancelDownload = true;
            ModelTexture = null;
        }

        if (null != _tempTexture)
        {
            _tempTexture.color = Color.clear;
        }

        _destroyed = true;
    }

    public override bool IsDone
    {
        get
        {
            // Once a texture exists, any pending download handle is dropped and no longer waited
            // on.
            if (ModelTexture != null && texture != null)
                ModelTexture = null;
            return ModelTexture == null;
        }
    }

    protected IvtrItemTemplate _itemTemp;
    Gender _gender;
    Texture2D texture;
    UITexture _tempTexture;
}
