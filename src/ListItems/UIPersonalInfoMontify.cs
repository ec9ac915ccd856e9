/*
 * Shows a dialog of string choices, highlights one, and on confirm passes the highlighted row's
 * index and text to a callback supplied by the caller. OnPostInit looks up the controls and wires
 * the buttons. UpdateUI must then fill the list and store the callback before confirm has anything
 * to report. Each row is a TextItemData2 drawn by UIStringItem.
 */
using UnityEngine;
using ListItems;
using DanceGame;

public class UIPersonalInfoMontify : MBDlgBase
{
    public const string DialogName = "dialog_inputInfo";
    public UIPersonalInfoMontify()
    {
    }

    private string[] items;
    private System.Action<int, string> callback = null;
    private ListItemProxy proxy = null;

    // UI相关
    UIImageButton Button_confirm;
    UIImageButton Button_cancel;

    // Dialog中待编辑项Title
    UILabel Label_infoTitle;
    // Dialog篮子,中间待编辑项
    UIListView list_info;


    protected override void OnPostInit()
    {
        _InitUIComponent();

        _RegisterEvent();
    }

    /// <summary>
    /// Rebuilds the list and highlights the row at index selected. When selected matches no row,
    /// the first row is highlighted instead: selected = -1 with three items highlights row 0. With
    /// null items the list stays empty and nothing is highlighted.
    /// </summary>
    public void UpdateUI(string title, int selected, string[] items, System.Action<int, string> callback)
    {
        Label_infoTitle.text = title;

        list_info.RemoveAll();
        // Reset so that a proxy from the previous call is not reused after RemoveAll.
        proxy = null;
        if (items != null)
        {
            for (int i = 0; i < items.Length; i++)
            {
                string item = items[i];
                ListItemProxy posterItem = list_info.AddItem(new TextItemData2(item));
                if (i == selected)
                {
                    proxy = posterItem;
                }
            }

            if (proxy == null)
            {
                proxy = list_info[0];
            }
        }
        // The callback is stored even when items is null.
        this.callback = callback;

        if (proxy != null)
        {
            list_info.AddHighLightItem(proxy);
            list_info.OnControlOver();

            proxy.SetHighlighted(true);
        }
    }



    private void _InitUIComponent()
    {
        MBDlgBase root = GetComponent<MBDlgBase>();

        if (root != null)
        {
            Button_confirm = root.GetDlgItem<UIImageButton>("Button_confirm");
            Button_cancel = root.GetDlgItem<UIImageButton>("Button_cancel");
            Label_infoTitle = root.GetDlgItem<UILabel>("Label_infoTitle");
            // Fetched as a UIDynamicListView; rows added without a type use the item_info prefab,
            // which is bound to UIStringItem below.
            list_info = root.GetDlgItem<UIDynamicListView>("list_info");

            list_info.DefaultItemType = "item_info";
            list_info.SetPrefabType<UIStringItem>("item_info");
        }
    }

    private void _RegisterEvent()
    {
        UIEventListener.Get(Button_confirm.gameObject).onClick += delegate(GameObject g)
        {
            // Confirm reports only when a callback exists and a row is highlighted; the dialog
            // hides either way.
            if (callback != null && list_info.HighlightItems.Length != 0)
            {
                ListItemProxy selectItem = list_info.HighlightItems[0];
                // The index comes from the list proxy and the text from the row's TextItemData2.
                callback(selectItem.GetItemIndex(), (selectItem.GetItemData() as TextItemData2).Text);
            }
            Show(false);
        };

        UIEventListener.Get(Button_cancel.gameObject).onClick += delegate(GameObject g)
        {
            Show(false);
        };
    }
}

namespace ListItems
{
    public class TextItemData2 : ListItemData
    {
        public string Text;
        public int Index = 0;

        public TextItemData2(string u)
        {
            Text = u;
        }

        /// <summary>
        /// Sets Index as well; the one-argument constructor leaves Index at 0.
        /// </summary>
        public TextItemData2(string u, int v)
        {
            Text = u;
            Index = v;
        }
    }

    public class CallbackItemData : ItemMediator
    {
        public System.Action<string> Callback;
    }
}
