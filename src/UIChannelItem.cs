/*
 * A list row with one button that shows the bound text and, when clicked, passes that text to the
 * callback on its handler, which is cast to CallbackItemData.
 */
using UnityEngine;
using DanceGame;
using ListItems;

public class UIChannelItem : UIListItemBase
{
    TextItemData2 item;
    
    UIImageButton Button;
    UILabel Label;

    void Awake()
    {
        _InitUIComponent();
    }

    void _InitUIComponent()
    {
        Button = transform.Find("Button").GetComponent<UIImageButton>();
        Label = Button.transform.Find("Label").GetComponent<UILabel>();

        UIEventListener.Get(Button.gameObject).onClick += delegate(GameObject g)
        {
            // item is null when the bound data was not TextItemData2, and then clicks do nothing.
            if (item != null)
            {
                ((CallbackItemData)base.Proxy.GetHandler()).Callback(item.Text);
            }
        };
    }

    protected override void OnUpdateItem(ListItemData data)
    {
        item = data as TextItemData2;
        if (item != null)
        {
            Label.text = item.Text;
        }
    }
}
