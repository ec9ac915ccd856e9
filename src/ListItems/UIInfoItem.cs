/*
 * MenuButtonData pairs a caption with a click action. UIInfoItem is the list-item view that shows
 * it: on each update it copies the caption into the "Label" child and binds the "Button" child's
 * click to the action. Data of any other type gets only the base update.
 */
using UnityEngine;
using DanceGame;
using ListItems;

namespace ListItems
{
    internal class MenuButtonData : DanceGame.ListItemData
    {
        public readonly string Label;
        public readonly System.Action OnClick;

        public MenuButtonData(string t, System.Action a)
        {
            Label = t;
            OnClick = a;
        }
    }
}

class UIInfoItem : UIListItemBase
{
    protected override void OnUpdateItem(ListItemData data)
    {
        base.OnUpdateItem(data);

        MenuButtonData itemdata = data as MenuButtonData;
        if (itemdata != null)
        {
            // Assigning onClick with = rather than += replaces the handler a reused view got for
            // earlier data, so a click runs only the action of the data shown now.
            UIEventListener.Get(transform.GetChildByName("Button").GetComponent<UIImageButton>().gameObject).onClick = (go) =>
            {
                itemdata.OnClick();
            };
            transform.GetChildByName("Label").GetComponent<UILabel>().text = itemdata.Label;
        }
    }
}
