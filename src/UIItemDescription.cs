/*
 * Modal popup showing an item's name, name colour, description and icon; it is opened from a
 * material-row tap through the synthesis root. OnPostInit caches the widgets and makes the back
 * button hide the dialog. ShowDialog fills them from the item's inventory template before going
 * modal.
 */
using System;

using UnityEngine;
using LANRAREL;
using App.Layout;
using Object = UnityEngine.Object;

public class UIItemDescription : MBDlgBase
{
    public const string DialogName = "dialog_itemDescription";
    private UILabel Label_description = null;
    private UILabel Label_itemName = null;
    private UITexture Texture_itemIcon = null;

    protected override void OnPostInit()
    {
        this.Label_description = this.GetDlgItem<UILabel>("Label_description");
        this.Label_itemName = this.transform.GetChildByName("Label_itemName").GetComponent<UILabel>();
        this.Texture_itemIcon = this.transform.GetChildByName("Texture_itemIcon").GetComponent<UITexture>();
       
        UIEventListener.Get(this.transform.GetChildByName("Button_back").gameObject).onClick = delegate(GameObject g)
        {
            Show(false);
        };
    }

    public void ShowDialog(int itemID, ItemDisplay displayer)
    {
        Metadata.IvtrItemTemplate temp = Metadata.Template.GetValue(itemID) as Metadata.IvtrItemTemplate;
        this.Label_description.text = temp.description;
        this.Label_itemName.text = temp.name;
        this.Label_itemName.color = ColorHelper.UintToColor(temp.name_color);

        // The icon is drawn only if the caller's display has finished loading; otherwise the
        // texture is made transparent.
        if (displayer != null && displayer.IsDone)
        {
            displayer.Render(Texture_itemIcon.gameObject);
        }
        else
        {
            Texture_itemIcon.alpha = 0.0f;
        }

        DoModal();

        // The colour sprite is looked up beside the name label after DoModal, and the step is
        // skipped if the sprite is absent.
        UnityEngine.Transform trans = Label_itemName.transform.parent.Find("Sprite_itemColor");

        if (null != trans)
        {
            trans.GetComponent<UISprite>().spriteName = Shop.mapFromColor2Sprite[ColorHelper.UintToColor(temp.name_color)];
        }
    }
}
