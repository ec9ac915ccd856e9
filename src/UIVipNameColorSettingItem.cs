/*
 * Row for one name color option, set up the same way as the chat color row. A checkbox mirrors
 * IsChecked and reports changes through the proxy's ColorSelectionHandler. The icon appears only
 * once ColorIconDownloader has loaded the texture.
 */
using DanceGame;
using Gameplay;
using UnityEngine;

public class UIVipNameColorSettingItem : UIListItemBase
{
    private ColorOptionData item;
    private UICheckbox Checkbox;
    private UITexture Texture_nameColorIcon;

    private bool firstupdate = true;

    protected override void OnUpdateItem(ListItemData data)
    {
        item = data as ColorOptionData;
        if (item != null)
        {
            // Lookups and the check handler happen once, on the first update with color data.
            if (firstupdate)
            {
                Checkbox = transform.Find("Checkbox").GetComponent<UICheckbox>();
                Texture_nameColorIcon = transform.Find("Texture_nameColorIcon").GetComponent<UITexture>();
                UIEventListener.Get(Checkbox.gameObject).onChecked = delegate (GameObject go, bool ischecked)
                {
                    // Reads the item field when fired, so checking sends the current option's
                    // ColorId and unchecking sends -1.
                    if (Proxy != null && item != null)
                    {
                        ColorSelectionHandler proxy = Proxy.GetHandler() as ColorSelectionHandler;
                        if (proxy != null && proxy.SelectedCallback != null)
                        {
                            proxy.SelectedCallback(ischecked ? item.ColorId : -1);
                        }
                    }
                };
                firstupdate = false;
            }
            Checkbox.isChecked = item.IsChecked;
            if (item.IconTexture == null)
            {
                // Hidden while no texture is held, including after a release.
                Texture_nameColorIcon.alpha = 0f;
            }
            else
            {
                Texture_nameColorIcon.alpha = 1f;
                Texture_nameColorIcon.mainTexture = item.IconTexture;
                // Forces NGUI to rebuild the widget so the newly assigned texture shows.
                Texture_nameColorIcon.MarkAsChanged();
            }
        }
    }
}
