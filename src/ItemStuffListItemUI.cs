/*
 * Draws one material row in the formula's material list from a PictureItemView filled by
 * BabySkillController.FillStuffItems. It unpacks the consume and bind flags from index, totals the
 * owned count of the item across two bags against the required count in order, and shows the
 * item's name and icon.
 */
using ActivityControllers;
using DanceGame;
using Metadata;

public class ItemStuffListItemUI : UIListItemBase
{
    private UILabel _labelItemName;
    private UITexture _textureItem;
    private UILabel _labelConsume;
    private UILabel _labelItemNume;

    public ItemStuffListItemUI()
    {
    }

    /// <summary>
    /// Looks up the child controls once. A null _textureItem is taken to mean none of the controls
    /// are cached yet.
    /// </summary>
    private void FindCtrl()
    {
        if (_textureItem == null)
        {
            _labelItemName = transform.Find("Label_name").GetComponent<UILabel>();
            _labelConsume = transform.Find("Label_cost").GetComponent<UILabel>();
            _labelItemNume = transform.Find("Label_itemNum").GetComponent<UILabel>();
            _textureItem = transform.Find("Texture_itemIcon").GetComponent<UITexture>();
        }
    }

    protected override void OnUpdateItem(ListItemData data)
    {
        FindCtrl();
        PictureItemView view = (PictureItemView)data;
        if (Proxy != null && Proxy.GetItemIndex() >= 0 && view != null)
        {
            bool showConsume;
            // Unpacks the flags packed by FillStuffItems. For example, index 3 is bound and
            // consumed, 2 is bound only, 1 is consumed only and 0 is neither. The cost label shows
            // only for a consumed material.
            bool needBinded = view.index > 1;
            if (needBinded)
            {
                showConsume = view.index - 2 > 0;
            }
            else
            {
                showConsume = view.index > 0;
            }
            NGUITools.SetActive(_labelConsume.gameObject, showConsume);
            int ownNum = GameSingleton.GetZeroTypeBagItems().CountAvailableById(view.pictureId);
            ownNum += ServerInventory.GetZeroTypeBagItems().CountAvailableById(view.pictureId);
            // stat1 is used when the player owns enough and stat2 when short. Both formats get the
            // owned count and then the required count.
            if (ownNum >= view.order)
            {
                _labelItemNume.text = string.Format(BabyManager.BabyConfig2.stuff_item_stat1, ownNum, view.order);
            }
            else
            {
                _labelItemNume.text = string.Format(BabyManager.BabyConfig2.stuff_item_stat2, ownNum, view.order);
            }
            _labelItemName.text = string.Empty;
            if (view.pictureItem != null)
            {
                ItemDisplay display = view.pictureItem;
                IvtrItemTemplate itemTemplate = Template.GetValue(display.ID) as IvtrItemTemplate;
                if (itemTemplate != null)
                {
                    _labelItemName.text = itemTemplate.name;
                }
                if (display.IsDone)
                {
                    display.Render(_textureItem.gameObject);
                }
                else
                {
                    // Hides the texture until the icon has downloaded. It is drawn on a later
                    // update once the icon is done.
                    _textureItem.alpha = 0f;
                }
            }
        }
    }
}
