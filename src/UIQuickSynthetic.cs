/*
 * Lists every synthesis formula that consumes a given material. Show titles the dialog with the
 * material's name, rebuilds the list from all formula templates and opens modally. Each row is a
 * UISyntheticItem backed by QuickItemRangeHandler.
 */
using UnityEngine;
using ListItems;
using Gameplay;

public class UIQuickSynthetic : MBDlgBase
{
    public const string DialogName = "dialog_quickSynthesize";
	UILabel Label_meterialName = null;
	UIListView list_itemList = null;
    
    protected override void OnPostInit()
    {
        this._InitUIComponent();
    }

    private void _InitUIComponent()
    {
        this.Label_meterialName = this.GetDlgItem<UILabel>("Label_meterialName");
        this.list_itemList = this.GetDlgItem<UIListView>("list_itemList");
        this.list_itemList.DefaultItemType = "item_synthesizeItem";
        this.list_itemList.SetPrefabType<UISyntheticItem>("item_synthesizeItem");
    }

    public void Show(int itemID)
    {
        this.Label_meterialName.text = Metadata.Template.GetValue(itemID).name;

        list_itemList.RemoveAll();

        // A formula is listed when the item is one of its materials, the formula is not hidden,
        // and its gender is Both or the local player's. If formulas A (Both) and B (the other
        // gender) both use the item, only A appears.
        foreach (var itemTemplate in Metadata.Template.AllItems<Metadata.ItemSyntheticFormulaTemplate>())
        {
            bool isOk = false;
            foreach (var m in itemTemplate.stuffItems)
            {
                if (m.itemID == itemID)
                    isOk = true;
            }

            if (itemTemplate.gender == Metadata.Gender.Both || itemTemplate.gender == LocalPlayer.GetInstance().CurrentGender())
            {
                if (!itemTemplate.is_hide && isOk)
                    list_itemList.AddItem<QuickItemRangeHandler>(new UISyntheticItemData(itemTemplate));
            }
        }

        DoModal();
    }
}
