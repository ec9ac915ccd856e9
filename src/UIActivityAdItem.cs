/*
 * List item for one ad board entry: it finds its texture and button on first update, loads the
 * entry's icon into the texture and forwards button clicks to the ad board controller.
 */
using UnityEngine;
using DanceGame;
using ActivityControllers;
using App.Layout;

public class UIActivityAdItem : UIListItemBase
{
    UITexture texture;
    TextureLoader currentTexture;
    GameObject goBtn;

    ~UIActivityAdItem()
    {
        if (currentTexture != null)
            currentTexture.Release();
    }

    void _FindCtrl()
    {
        if (texture == null)
        {
            texture = ExtendedGameObject.GetComponentNull<UITexture>(transform, "Texture");
            goBtn = transform.Find("Button").gameObject;
            if (goBtn != null)
            {
                // The handler reads the proxy's data at click time, so a reused item reports the
                // entry it currently shows; without a proxy or controller the click is ignored.
                UIEventListener.Get(goBtn).onClick = (go) =>
                {
                    if (Proxy == null)
                        return;
                    AdBoardController controller = UIControllerManager.GetUIController<AdBoardController>("UIActivityAdBoardController");
                    if (controller != null)
                        controller.OnEntryClicked(Proxy.GetItemData() as AdBoardController.AdBoardEntry);
                };
            }
        }
    }

    protected override void OnUpdateItem(ListItemData item)
    {
        AdBoardController.AdBoardEntry ad = item as AdBoardController.AdBoardEntry;
        _FindCtrl();
        if (ad != null)
        {
            // The previous loader is released before the next icon starts loading, so only the
            // latest loader stays held.
            if (currentTexture != null)
                currentTexture.Release();
            currentTexture = new TextureLoader(ad.iconPath);
            currentTexture.ApplyWhenReady(texture, delegate()
            {
                return true;
            });
        }
    }
}
