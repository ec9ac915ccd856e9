/*
 * Row for one selectable cover: enabled options show their image in the normal part and disabled
 * ones in the locked part.
 */
using UnityEngine;

using Metadata;

using DanceGame;
using ActivityControllers;

public class UICoverDataItem : UIListItemBase
{
    private UITexture lockedTexture;
    private UITexture normalTexture;

    private GameObject goLocked;
    private GameObject goNormal;

    /// <summary>
    /// Loader this row last showed; rebinding a recycled row changes it.
    /// </summary>
    private App.Layout.TextureLoader curObj;
    private void _FindCtrl()
    {
        if (lockedTexture == null)
        {

            lockedTexture = transform.Find("locked/Texture").GetComponent<UITexture>();
            goLocked = transform.Find("locked").gameObject;
            normalTexture = transform.Find("normal/Texture").GetComponent<UITexture>();
            goNormal = transform.Find("normal").gameObject;
        }
    }

    protected override void OnUpdateItem(ListItemData data)
    {
        var cover = data as SelectListController.SelectOption;
        // Controls are cached on the first call, with lockedTexture as the found flag.
        _FindCtrl();
        if (cover != null)
        {
            curObj = cover.Label;
            if (cover.IsEnabled())
            {
                goLocked.SetActive(false);
                goNormal.SetActive(true);
                // The predicate holds only while curObj is still this option's loader, so it is
                // false once the row shows another option.
                cover.Label.ApplyWhenReady(normalTexture, () => { return curObj == cover.Label; });
            }
            else
            {
                goLocked.SetActive(true);
                goNormal.SetActive(false);
                cover.Label.ApplyWhenReady(lockedTexture, () => { return curObj == cover.Label; });
            }
        }
    }
}
