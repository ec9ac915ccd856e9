/*
 * List row that shows one award item: each update casts the row data to AwardItemData3, caches the
 * child controls once, fills name, time limit, count and color sprite, and replaces the icon
 * loader, releasing the previous one.
 */
using UnityEngine;

using DanceGame;
using ListItems;
using App.Layout;

public class UIArenaShowAwardItem : UIListItemBase
{
    private UILabel _labelLife;
    private UILabel _labelName;
    private UILabel _labelNumber;
    private UISprite _itemColor_Sprite;
    private GameObject _goNumber;
    private UITexture _texture;

    TextureLoader _currentTexture;

    void FindCtrl()
    {
        // _labelLife stands for all cached controls; they are looked up together on the first
        // update only.
        if (_labelLife == null)
        {
            _labelLife		 = transform.Find("Label_timeLimit").GetComponent<UILabel>();
            _labelName		 = transform.Find("Label_itemName").GetComponent<UILabel>();
            _texture		 = transform.Find("Texture_itemIcon").GetComponent<UITexture>();
            _goNumber		 = transform.Find("ctrlgroup_itemNumber").gameObject;
            _labelNumber	 = ExtendedGameObject.GetComponentNull<UILabel>(transform, "ctrlgroup_itemNumber/Label_itemNumber");
            _itemColor_Sprite= transform.Find("Sprite_itemColor").GetComponent<UISprite>();
        }
    }

    protected override void OnUpdateItem(ListItemData d)
    {
        // Data of any other type leaves the row unchanged.
        AwardItemData3 data = d as AwardItemData3;
        if (data == null)
            return ;

        FindCtrl();

        _labelLife.text					= data.TimeLimitText;
        _labelName.text					= data.ItemName;

        // update texture
        var tex = new TextureLoader(data.IconName);
        if (_currentTexture != null)
        {
            _currentTexture.Release();
        }
        _currentTexture = tex;

        // The predicate reads the field when it runs, so it turns false once a later update has
        // replaced _currentTexture with another loader.
        _currentTexture.ApplyWhenReady(_texture, () =>
        {
            return _currentTexture == tex;
        });


        // The count group is shown only for counts above one, though the label text is set in
        // every case.
        if (data.ItemCount <= 1)
        {
            NGUITools.SetActive(_goNumber, false);
        }
        else
        {
            NGUITools.SetActive(_goNumber, true);
        }

        _labelNumber.text				= data.ItemCount.ToString();

        string itemColorSprite = Shop.mapFromColor2Sprite[data.NameColor];
        _itemColor_Sprite.spriteName    = itemColorSprite;
    }
}
