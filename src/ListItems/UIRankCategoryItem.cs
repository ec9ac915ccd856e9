using UnityEngine;
using DanceGame;
using ListItems;

namespace ListItems
{
    /// <summary>
    /// One leaderboard tab; the checkbox handler is added only once for each list view, which
    /// reads the data object it currently shows.
    /// </summary>
    internal class RankCategoryData : DanceGame.ListItemData
    {
        public readonly string Label;
        public RankManager.RankTable Table;
        public bool IsChecked;
        public bool Registered;
        public RankCategoryData(RankManager.RankTable i, bool ischeck)
        {
            // The tab caption is read from the rank metadata, indexed by the table enum's numeric
            // value.
            Label = RankManager.GetRankMetadata().text_TableName[(int)i];
            Table = i;
            IsChecked = ischeck;
        }
    }
}

class UIRankCategoryItem : UIListItemBase
{
    private RankCategoryData mItemData;
    private bool mRegistered;
    protected override void OnUpdateItem(ListItemData data)
    {
        base.OnUpdateItem(data);

        RankCategoryData itemdata = data as RankCategoryData;
        if (itemdata != null)
        {
            transform.GetChildByName("Label_rankCategory").GetComponent<UILabel>().text = itemdata.Label;
            UICheckbox checkbox = transform.GetChildByName("Checkbox_category").GetComponent<UICheckbox>();
            mItemData = itemdata;
            checkbox.isChecked = itemdata.IsChecked;
            // Views are reused when redrawn; without the flag each redraw would add another
            // onStateChange handler.
            if (!mRegistered)
            {
                checkbox.onStateChange += (state) =>
                {
                    mItemData.IsChecked = checkbox.isChecked;
                    if (mItemData.IsChecked)
                    {
                        // Only a checked tab switches the root's table; unchecking does nothing.
                        UIRankRoot.Instance.Table = mItemData.Table;
                    }
                };
                mRegistered = true;
                itemdata.Registered = true;
            }
        }
    }
}
