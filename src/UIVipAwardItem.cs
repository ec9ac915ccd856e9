/*
 * Renders one award gift row: the icon from the gift's ItemDisplay, its description and count, and
 * a name-color sprite. Controls are looked up once, on the first update. GiftItemLoadRange drives
 * the download that fills Display, and the base Refresh that follows it leads to a later update
 * here.
 */
using DanceGame;
using Gameplay;
using UnityEngine;

public class UIVipAwardItem : UIListItemBase
{
    private UITexture Texture_itemIcon;
    private UILabel Label_itemName;
    private UILabel Label_itemNumber;
    private UISprite SpriteColorName;

    private bool firstupdate = true;

    private void _InitUIComponent()
    {
        // Each child is optional; a missing one leaves its field null.
        Transform child = transform.Find("Texture_itemIcon");
        if (child != null)
        {
            Texture_itemIcon = child.GetComponent<UITexture>();
            // Each row gets its own material instance on this shader.
            Texture_itemIcon.material = new Material(Shader.Find("Unlit/Transparent Colored"));
        }
        child = transform.Find("Label_itemName");
        if (child != null)
        {
            Label_itemName = child.GetComponent<UILabel>();
        }
        child = transform.Find("Label_itemNumber");
        if (child != null)
        {
            Label_itemNumber = child.GetComponent<UILabel>();
        }
        child = transform.Find("Sprite_itemColor");
        if (null != child)
        {
            SpriteColorName = child.GetComponent<UISprite>();
        }
    }
    protected override void OnUpdateItem(ListItemData data)
    {
        if (firstupdate)
        {
            _InitUIComponent();
            firstupdate = false;
        }
        GiftItemData item = data as GiftItemData;
        if (item != null)
        {
            // Renders only once the display reports done.
            if (item.Display != null && item.Display.IsDone)
            {
                item.Display.Render(Texture_itemIcon.gameObject);
            }
            else
            {
                // Hides the icon until the display finishes; a later update then renders it.
                Texture_itemIcon.alpha = 0;
            }
            Label_itemName.text = item.GiftInfo.description;
            Label_itemNumber.text = item.GiftInfo.count.ToString();


            // Looks up the gift's item template by id; the name color needs an IvtrItemTemplate.
            var template = Metadata.Template.GetValue(item.GiftInfo.id) as Metadata.IvtrItemTemplate;
            if (template != null)
            {
                // The template's name_color is decoded and mapped to a sprite name; without a
                // template the sprite keeps its current name.
                SpriteColorName.spriteName = Shop.mapFromColor2Sprite[App.Layout.ColorHelper.decodeNameColor(template.name_color)];
            }
        }
    }

}
