/*
 * Shows a dialog of former names. UIFormerName binds the item_usedName prefab to UIFormerNameItem,
 * and UpdateFormerNameList repopulates the list from CoupleManager. Each row writes its
 * FormerNameItem's name into a label. The close button only hides the dialog.
 */
using UnityEngine;
using ActivityControllers;
using Metadata;

public class UIFormerNameItem : UIListItemBase
{
    // item data
    private UILabel Label_formerName;

    // Find out the control which used in this template
    private void FindCtrl()
    {
        // Looked up once and cached for later updates.
        if (Label_formerName == null) 
        {
            Label_formerName = transform.Find("Label_usedName").GetComponent<UILabel>();
        }
    }

    // Update item's display
    protected override void OnUpdateItem(DanceGame.ListItemData data)
    {
        FindCtrl();

        CoupleManager.FormerNameItem itemData = data as CoupleManager.FormerNameItem;

        // Other data types or a negative proxy index leave the label's old text.
        if (itemData != null && Proxy.GetItemIndex() >= 0)
        {
            Label_formerName.text = itemData.name;
        }
    }
}

public class UIFormerName : MBDlgBase
{
    public const string DialogName = "dialog_usedNames";

    private UIListView _listFormerName;
    private UIImageButton _buttonClose;

    public UIFormerName()
    {
    }

    protected override void OnPostInit()
    {
        _InitUIComponent();

        _RegisterEvent();
    }

    private void _InitUIComponent()
    {
        MBDlgBase root = GetComponent<MBDlgBase>();

        if (root != null)
        {
            _buttonClose = root.GetDlgItem<UIImageButton>("Button_close");
            _listFormerName = root.GetDlgItem<UIListView>("list_usedName");

            _listFormerName.SetPrefabType<UIFormerNameItem>("item_usedName");
            _listFormerName.DefaultItemType = "item_usedName";
        }
    }

    private void _RegisterEvent()
    {
        UIEventListener.Get(_buttonClose.gameObject).onClick += delegate(GameObject g)
        {
            Show(false);
        };
    }

    // Common method and data
    // Update information of former name
    public void UpdateFormerNameList()
    {
        // Cleared first so repeated calls don't append duplicate names.
        _listFormerName.RemoveAll();

        foreach (CoupleManager.FormerNameItem itemData in CoupleManager.GetInstance().GetFormerNames())
        {
            _listFormerName.AddItem(itemData);
        }
    }
}
