/*
 * Row for one chat color option: a checkbox that mirrors the option's IsChecked flag and an icon
 * that stays hidden until ColorIconDownloader supplies the texture. Check changes go to the
 * ColorSelectionHandler behind the row's proxy.
 */
using DanceGame;
using Gameplay;
using UnityEngine;

public class UIVipChatColorSettingItem : UIListItemBase
{
    private ColorOptionData item;
    private UICheckbox Checkbox;
    private UITexture Texture_chatColorIcon;
    private UISprite sprite_colorName;
   
    private bool firstupdate = true;

    protected override void OnUpdateItem(ListItemData data)
    {
        item = data as ColorOptionData;
        if (item != null)
        {
            // Controls and the check handler are set up only on the first update that carries
            // color data.
            if (firstupdate)
            {
                Checkbox = transform.Find("Checkbox").GetComponent<UICheckbox>();
                Texture_chatColorIcon = transform.Find("Texture_chatColorIcon").GetComponent<UITexture>();
                UIEventListener.Get(Checkbox.gameObject).onChecked = delegate (GameObject go, bool ischecked)
                {
                    // Uses the item field at event time, so it reports the row's current option:
                    // checking sends its ColorId and unchecking sends -1.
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
            // Alpha 0 hides the icon while the texture is absent or has been released.
            if (item.IconTexture == null)
            {
                Texture_chatColorIcon.alpha = 0f;
            }
            else
            {
                Texture_chatColorIcon.alpha = 1f;
                Texture_chatColorIcon.mainTexture = item.IconTexture;
                // MarkAsChanged makes NGUI rebuild the widget with the new texture.
                Texture_chatColorIcon.MarkAsChanged();
            }
        }
    }
}
