/*
 * Renders one list row by copying a TextItemData's text into its child label named Label_info.
 */
using UnityEngine;

using DanceGame;
using ListItems;

public class UITextItem : UIListItemBase {

    //Text
    UILabel Label_info;

    void Awake()
    {
        _InitUIComponent();
    }

    void _InitUIComponent()
    {
        Transform tr = transform.Find("Label_info");

        if (null != tr)
        {
            Label_info = tr.GetComponent<UILabel>();
        }

    }

    /// <summary>
    /// Rows whose data is not a TextItemData keep their previous text.
    /// </summary>
    protected override void OnUpdateItem(ListItemData data)
    {
        TextItemData item = data as TextItemData;
        if (null != item)
        {
            Label_info.text = item.Text;
        }
    }
}
