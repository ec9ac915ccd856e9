/*
 * Row for one ring in the ring-picking dialog: icon, name and a color sprite from the ring's item
 * template.
 */
using UnityEngine;

using DanceGame;

public class UIRingFastBuyListItem : UIListItemBase
{
    private UILabel _labelName;
    private UITexture _texture;
    private UISprite _spriteColorName;


    private void FindCtrl()
    {
        if (_labelName == null)
        {
            _labelName = transform.Find("Check_right/Label").GetComponent<UILabel>();
            _texture = transform.Find("Check_right/Texture").GetComponent<UITexture>();
            _spriteColorName = transform.Find("Check_right/Sprite_itemColor").GetComponent<UISprite>();
        }

    }

    protected override void OnUpdateItem(ListItemData data)
    {
        FindCtrl();
        ListItems.RingItem itemData = data as ListItems.RingItem;
        if(itemData != null)
        {
            // The predicate always returns true, unlike the check in UICoverDataItem.
            itemData.Icon.ApplyWhenReady(_texture, () => { return true; });
            _labelName.text = itemData.Name;
            var item = Metadata.Template.GetValue(itemData.Id) as Metadata.IvtrItemTemplate;
            // Ids without an IvtrItemTemplate leave the color sprite as it was.
            if(item != null)
            {
                // The name color is converted to a Color, which keys the shop's sprite map.
                _spriteColorName.spriteName = Shop.mapFromColor2Sprite[ App.Layout.ColorHelper.ToColor(item.name_color)];
            }
        }
    }
}
