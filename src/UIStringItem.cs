/*
 * Draws a list row's TextItemData2 text into its Label_info child, which is found once in Awake.
 */
using UnityEngine;
using ListItems;

public class UIStringItem : UIListItemBase
{
    private UILabel Label_info;

    private void Awake()
    {
        _InitUIComponent();
    }
    private void _InitUIComponent()
    {
        // Label_info is assigned only when the child exists.
        if (transform.Find("Label_info") != null)
            Label_info = transform.Find("Label_info").GetComponent<UILabel>();
    }

    // 更改信息预选框的内容
    protected override void OnUpdateItem(DanceGame.ListItemData data)
    {
        TextItemData2 tmp = data as TextItemData2;
        // Other data types leave the label unchanged.
        if (tmp != null)
        {
            Label_info.text = tmp.Text;
        }
    }
}
