/*
 * Draws one reward entry of the badge shop from a ChapterShopController.BadgeEntry: name, icon,
 * medal number, badge type icon, colour sprite, and the fetched and locked markers.
 */
using UnityEngine;
using ActivityControllers;
using DanceGame;
using Metadata;

public class UIChapterBadgeShopListItem : UIListItemBase
{
    UILabel _labelName;
    UILabel _labelMedalCount;
    UITexture _texture;
    GameObject _lock;
    GameObject _awarded;
    GameObject _normalBackGround;
    GameObject _eliteBackGround;
    UISprite _badgeType;
    UISprite _spriteColorName;
    
    /// <summary>
    /// Finds the child controls once, using the name label as the marker that the lookup already
    /// ran.
    /// </summary>
    void FindCtrl()
    {
        if (_labelName == null) {
            _labelName = ExtendedGameObject.GetComponentNull<UILabel>(transform, "Label_itemName");
            _labelMedalCount = ExtendedGameObject.GetComponentNull<UILabel>(transform, "Label_medalNumber");
            _texture = ExtendedGameObject.GetComponentNull<UITexture>(transform, "Texture_itemIcon");
            _lock = transform.Find("awardLock").gameObject;
            _awarded = transform.Find("awardGot").gameObject;
            _normalBackGround = transform.Find("Sprite_blueMedalBG").gameObject;
            _eliteBackGround = transform.Find("Sprite_goldenMedalBG").gameObject;
            _badgeType = ExtendedGameObject.GetComponentNull<UISprite>(transform, "Sprite (common_sprite_a161)");
            _spriteColorName = transform.Find("Sprite_itemColor").gameObject.GetComponent<UISprite>();
                        
        }
    }

    protected override void OnUpdateItem(ListItemData data)
    {
        FindCtrl();
        ChapterShopController.BadgeEntry item = data as ChapterShopController.BadgeEntry;
        if (item != null)
        {
            // The readiness predicate always returns true, so the icon is applied whenever it
            // finishes loading.
            item.Icon.ApplyWhenReady(_texture, (() => true));
            NGUITools.SetActive(_awarded, false);
            NGUITools.SetActive(_lock, false);
            _labelName.text = item.Title;
            // The count label shows the entry's ItemId after an "X".
            _labelMedalCount.text = "X" + item.ItemId.ToString();
            UIChapterRoot.ShowBadgeIcon(new UISprite[]{_badgeType}, new SubChapterTemplate.BadgeType[]{ item.BadgeType});
            
            // The fetched marker shows only for HasFetched, and the lock shows only for
            // NotAvaliable; any other state shows neither.
            NGUITools.SetActive(_awarded, item.State2 == ChapterShopController.BadgeEntry.State.HasFetched);
            NGUITools.SetActive(_lock, item.State2 == ChapterShopController.BadgeEntry.State.NotAvaliable);
            // One background is active for Normal or Elite, and other badge types show none.
            NGUITools.SetActive(_normalBackGround, item.BadgeType == SubChapterTemplate.BadgeType.Normal);
            NGUITools.SetActive(_eliteBackGround, item.BadgeType == SubChapterTemplate.BadgeType.Elite);
            
            _spriteColorName.spriteName = item.Sprite;
        }
    }

}
