/*
 * Browses synthesis formulas through three lists: level-1 categories, level-2 categories and the
 * formulas themselves. Picking a level-1 row fills the level-2 list from config. Index 0 instead
 * lists new formulas straight into the third list. Picking a level-2 row fills the third list with
 * visible formulas that match both chosen indices and the player's gender. The lists are
 * registered with ListItemBindingRegistry so guide steps can match rows by position or formula id.
 * The registry is told after each refill, and guide events fire on category entry.
 */
using UnityEngine;
using Metadata;
using DanceGame;
using ListItems;
using Gameplay;

public class UISyntheticViewer : MBDlgBase {

    public const string DialogName = "dialog_synthesizeCatalog";

    /// <summary>
    /// Selected row indices, -1 until chosen; catalog1 is kept when a level-2 row is picked and is
    /// used to filter formulas.
    /// </summary>
    private int catalog1 = -1;
    private int catalog2 = -1;

    private UIListView list_catalog1;
    private UIListView list_catalog2;
    private UIListView list_catalog3;

    protected override void OnPostInit() {
        // Lists are resolved through the MBDlgBase component on this object; when none is found
        // the lists stay unassigned.
        MBDlgBase dialog = GetComponent<MBDlgBase>();
        if (dialog != null) {
            // 类别1
            list_catalog1 = dialog.GetDlgItem<UIListView>("ctrlgroup_catalog1/list_catalog1");
            list_catalog1.DefaultItemType = "item_catalog1";
            list_catalog1.SetPrefabType<UISyntheticCateItem>("item_catalog1");
            // The mediator gives each row a ListSelectCallbackHolder handler, whose SelectCallback
            // is set when rows are added.
            list_catalog1.SetMediator<ListSelectCallbackHolder>();

            // 类别2
            list_catalog2 = dialog.GetDlgItem<UIListView>("ctrlgroup_catalog2/list_catalog2");
            list_catalog2.DefaultItemType = "item_catalog2";
            list_catalog2.SetPrefabType<UISyntheticCateItem>("item_catalog2");
            list_catalog2.SetMediator<ListSelectCallbackHolder>();

            // 物品
            list_catalog3 = dialog.GetDlgItem<UIListView>("ctrlgroup_catalog3/list_catalog3");
            list_catalog3.DefaultItemType = "item_synthesizeItem";
            list_catalog3.SetPrefabType<UISyntheticItem>("item_synthesizeItem");

            // 注册点击发光事件
            ListItemBindingRegistry.Instance().RegisterBinding("SyntheticCategory1", list_catalog1, delegate(ListItemData lst, PlayerGuideStep.ListItemGlitter.SeachType searchType, int intcontext) {
                // A row matches when any of its proxies has an item index equal to intcontext; the
                // search type is ignored for category lists.
                if (lst.GetItems().Count == 0) return false;
                foreach (ListItemProxy item in lst.GetItems()) {
                    if (item.GetItemIndex() == intcontext) return true;
                }
                return false;
            }, null, null);
            ListItemBindingRegistry.Instance().RegisterBinding("SyntheticCategory2", list_catalog2, delegate(ListItemData lst, PlayerGuideStep.ListItemGlitter.SeachType searchType, int intcontext) {
                if (lst.GetItems().Count == 0) return false;
                foreach (ListItemProxy item in lst.GetItems()) {
                    if (item.GetItemIndex() == intcontext) return true;
                }
                return false;
            }, null, null);
            ListItemBindingRegistry.Instance().RegisterBinding("SyntheticItem", list_catalog3, delegate(ListItemData lst, PlayerGuideStep.ListItemGlitter.SeachType searchType, int intcontext) {
                // Pos matches on the first item's index; Id matches on the formula id, and a row
                // that is not UISyntheticItemData never matches by Id.
                UISyntheticItemData syntheticitemdata = lst as UISyntheticItemData;
                switch (searchType) {
                    case PlayerGuideStep.ListItemGlitter.SeachType.Pos: {
                        if (syntheticitemdata.GetItems().Count == 0) return false;
                        return syntheticitemdata.GetItems()[0].GetItemIndex() == intcontext;
                    }
                    case PlayerGuideStep.ListItemGlitter.SeachType.Id: {
                        if(syntheticitemdata == null)return false;
                        return syntheticitemdata.synthesisInfo.id == intcontext;
                    }
                    default: {
                        return false;
                    }
                }
            }, null, null);
        }
    }

    protected override void OnShowDialog() {
        list_catalog1.RemoveAll();
        list_catalog2.RemoveAll();
        list_catalog3.RemoveAll();

        ItemSyntheticCateLevel1 level1 = Config.Item<ItemSyntheticCateLevel1>();
        if (level1 != null) {
            for (int i = 0; i < level1.cates.Length; i++) {
                ItemSyntheticCate cate = level1.cates[i];
                (list_catalog1.AddItem(new TextItemData2(cate.cate_name, i)).GetHandler() as ListSelectCallbackHolder).SelectCallback = delegate(UIListView list, int index) {
                    OnSelected(list, index);
                };
            }
        }

        // The registry is notified once list 1 is filled, as it is after each refill below.
        ListItemBindingRegistry.Instance().ReleaseListView(list_catalog1);
    }

    private void OnSelected(UIListView list, int index) {
        if (list == list_catalog1) {
            catalog1 = index;

            // Both lower lists are emptied so rows from a previous level-1 choice do not remain.
            list_catalog2.RemoveAll();
            list_catalog3.RemoveAll();

            ItemSyntheticCateLevel2 level2 = Config.Item<ItemSyntheticCateLevel2>();
            if (level2 != null) {
                // Index 0 skips level 2: every non-hidden new formula for both genders or the
                // player's gender goes straight into list 3, and list 2 stays empty.
                if (index == 0) {
                    foreach (ItemSyntheticFormulaTemplate formula in Template.AllItems<ItemSyntheticFormulaTemplate>()) {
                        if (formula.gender == Gender.Both || formula.gender == LocalPlayer.GetInstance().CurrentGender()) {
                            if (formula.is_new && !formula.is_hide) {
                                list_catalog3.AddItem<QuickItemRangeHandler>(new UISyntheticItemData(formula));
                            }
                        }
                    }

                    ListItemBindingRegistry.Instance().ReleaseListView(list_catalog3);
                } else {
                    // Level-2 rows are numbered from 0 within level2.cates[index], so catalog2 is
                    // a position in that sub-array.
                    foreach (ItemSyntheticCate cate in level2.cates[index]) {
                        (list_catalog2.AddItem(new TextItemData2(cate.cate_name)).GetHandler() as ListSelectCallbackHolder).SelectCallback = delegate(UIListView list1, int index1) {
                            OnSelected(list1, index1);
                        };
                    }

                    ListItemBindingRegistry.Instance().ReleaseListView(list_catalog2);
                    // The event name carries the row index, so picking level-1 row 2 fires
                    // "EnterSyntheticCategory1_2".
                    PlayerGuideManager.Instance().TryTriggerEvent("EnterSyntheticCategory1_" + index);
                }
            }
        } else if (list == list_catalog2) {
            catalog2 = index;

            list_catalog3.RemoveAll();
            foreach (ItemSyntheticFormulaTemplate formula in Template.AllItems<ItemSyntheticFormulaTemplate>()) {
                if (formula.gender == Gender.Both || formula.gender == LocalPlayer.GetInstance().CurrentGender()) {
                    // Example: with catalog1 3 and catalog2 1, a formula is listed only if its
                    // level1 is 3, its level2 is 1, it is not hidden and its gender matches.
                    if (!formula.is_hide && formula.level1 == catalog1 && formula.level2 == catalog2) {
                        list_catalog3.AddItem<QuickItemRangeHandler>(new UISyntheticItemData(formula));
                    }
                }
            }

            ListItemBindingRegistry.Instance().ReleaseListView(list_catalog3);
            PlayerGuideManager.Instance().TryTriggerEvent("EnterSyntheticCategory2_" + index);
        }

    }

    /// <summary>
    /// 根据指定的类别打开
    /// </summary>
    public void ShowDialog(int catalog1, int catalog2) {
        // Both parameters shadow the fields; the fields change only through the OnSelected calls
        // below.
        DoModal();

        if (catalog1 >= 0 && catalog1 < list_catalog1.Length) {
            OnSelected(list_catalog1, catalog1);
        }
        // This check reads list 2 after the level-1 selection above, so catalog2 takes effect only
        // if that selection filled list 2; with catalog1 0, list 2 is empty and catalog2 is
        // ignored.
        if (catalog2 >= 0 && catalog2 < list_catalog2.Length) {
            OnSelected(list_catalog2, catalog2);
        }
    }
}
