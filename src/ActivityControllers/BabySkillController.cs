/*
 * Runs the baby skill dialog's item-making panel with two list views. One lists the make formulas
 * for the selected category and the other lists the materials of the selected formula.
 * RefreshMakeItems asks BabyManager to filter the formulas, rebuilds the formula list from that
 * result and then calls RefreshSelectedFormula. That method decides whether the formula is
 * unlocked, fills the material list for an unlocked formula and updates the root view.
 * CanMakeByLevel and HasEnoughStuff check a formula against the baby's work level for
 * SelectedCategory and against the counts in two bags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using App.Layout;
using DanceGame;
using LANRAREL.Rpcdata;
using ListItems;
using UnityEngine;
using Metadata;

namespace ActivityControllers
{
    public class BabySkillController : ControllerBase
    {
        private UIListView MakeItemList;
        private UIListView MakeItemStuffList;
        private UIBabySkillRoot babySkillRoot;
        /// <summary>
        /// Cast to ItemMakeType to filter formulas. It is also used as the index into the work
        /// levels in CanMakeByLevel.
        /// </summary>
        public int SelectedCategory;
        /// <summary>
        /// Indexes the filtered list held by BabyManager, not the full formula table.
        /// </summary>
        public int SelectedFormulaIndex; //当前选中的物品合成表格索引
        public long PendingTargetId;
        /// <summary>
        /// Set only when RefreshSelectedFormula finds the formula unlocked, so for a locked formula
        /// it keeps the previous choice.
        /// </summary>
        public ItemMakeFormulaTemplate SelectedFormula;

        public BabySkillController(string mgrname)
            : base(mgrname)
        {
        }

        public static bool IsRefreshing = false;

        public override void Unsubscribe()
        {
        }

        public void BindSkillRoot(UIBabySkillRoot view)
        {
            babySkillRoot = view;
        }

        public override IEnumerator CreateRoutine()
        {
            return DialogManager.Instance().EnsureUI(typeof(UIBabySkillRoot));
        }

        public void StartRoutine()
        {
            DialogManager.Instance().GetUI(typeof(UIBabySkillRoot), OnRootLoaded);
        }

        public bool Name()
        {
            return true;
        }

        /// <summary>
        /// Force-unloads the items of both list views when they are bound.
        /// </summary>
        public void IsReady()
        {
            if (MakeItemList != null)
            {
                MakeItemList.ForeUnloadAllItem();
            }
            if (MakeItemStuffList != null)
            {
                MakeItemStuffList.ForeUnloadAllItem();
            }
        }

        #region 合成物品

        /// <summary>
        /// The list needs a prefab and a controller before RefreshMakeItems adds rows. The rows it
        /// creates are MakeItemListItemUI.
        /// </summary>
        public void BindMakeItemList(UIListView view)
        {
            MakeItemList = view;
            MakeItemList.SetPrefabType<MakeItemListItemUI>("item_synthesizeItem");
            MakeItemList.DefaultItemType = "item_synthesizeItem";
            MakeItemList.Controller = this;
        }

        public void RefreshMakeItems()
        {
            Debug.Log("~~~~~~~~~~~~~~~~~~~RefreshMakeItems : " + (ItemMakeType)SelectedCategory);
            RefreshMakeItems((ItemMakeType)SelectedCategory);

            if (babySkillRoot != null)
                babySkillRoot.UpdateMakeItemPanel();
        }

        void RefreshMakeItems(ItemMakeType type)
        {
            if (MakeItemList != null)
            {
                // The filter must run before BuildFormulaEntries, which reads the filtered
                // formulas.
                BabyManager.Instance().FilterFormulas(type);

                // Disposes each old row's data before RemoveAll drops the rows.
                foreach (ListItemProxy sub in MakeItemList)
                {
                    sub.GetItemData().Dispose();
                }
                var arr = BuildFormulaEntries();
                MakeItemList.RemoveAll();
                for (int i = 0; i < arr.Length; i++)
                {
                    MakeItemList.AddItem<MakeItemListElement>(arr[i]);
                }

                // Puts an out-of-range selection back to 0 after a category change. For example,
                // index 5 in a 3-row list becomes 0.
                if (SelectedFormulaIndex >= MakeItemList.Length || SelectedFormulaIndex < 0)
                {
                    SelectedFormulaIndex = 0;
                }
                RefreshSelectedFormula();
            }
        }

        public MakeItemEntry[] BuildFormulaEntries()
        {
            ItemMakeFormulaTemplate[] makes = BabyManager.Instance().GetMakeFormulas();

            List<MakeItemEntry> pagedItems =
                new List<MakeItemEntry>();
            for (int i = 0; i < makes.Length; i++)
            {
                MakeItemEntry item = new MakeItemEntry() { ItemData = new MakeItemData() { FormulaIndex = i } };
                pagedItems.Add(item);
            }
            return pagedItems.ToArray();
        }

        public void OnFormulaChanged(ItemMakeFormulaTemplate item)
        {
            RefreshSelectedFormula();
        }

        public void BindStuffItemList(UIListView view)
        {
            MakeItemStuffList = view;
            MakeItemStuffList.SetPrefabType<ItemStuffListItemUI>("item_material");
            MakeItemStuffList.DefaultItemType = "item_material";
            MakeItemStuffList.Controller = this;
        }

        public void RefreshSelectedFormula()
        {
            if (MakeItemList != null)
            {
                // Clamps again with an error log, because callers such as a row click set
                // SelectedFormulaIndex directly.
                if (SelectedFormulaIndex < 0 || SelectedFormulaIndex >= MakeItemList.Length)
                {
                    DebugLog.ErrorFormat("~~~~~~~~~~~Param Error : {0} out of list parma {1} ", SelectedFormulaIndex, MakeItemList.Length - 1);
                    SelectedFormulaIndex = 0;
                }

                ItemMakeFormulaTemplate shouldShowMakeItem = BabyManager.Instance().GetMakeFormula(SelectedFormulaIndex);
                if (shouldShowMakeItem != null)
                {
                    int costMaterialNum = 0;
                    bool needShow = true;
                    // needShow ends up true only when the formula needs an unlock item that the
                    // work info does not list. In other words, it marks the formula as locked.
                    if (shouldShowMakeItem.unlockCondItemId == 0)
                    {
                        // 都不显示不需要解锁
                        needShow = false;
                    }
                    GBabyWorkInfo workInfo = BabyManager.Instance().WorkInfo;
                    if (workInfo != null &&
                        workInfo.work_unlock_skills != null &&
                        workInfo.work_unlock_skills.Contains(shouldShowMakeItem.unlockCondItemId))
                    {
                        needShow = false;
                    }
                    // The material list is refilled and SelectedFormula set only for an unlocked
                    // formula. For a locked one, costMaterialNum stays 0 and the old materials
                    // stay in the list.
                    if (!needShow)
                    {
                        SelectedFormula = shouldShowMakeItem;

                        FillStuffItems(shouldShowMakeItem.stuffItems, out costMaterialNum);
                    }

                    babySkillRoot.UpdateItemStuffPanel(needShow, shouldShowMakeItem, costMaterialNum);
                }
            }
        }

        /// <summary>
        /// Rebuilds the material rows. The required count goes in order, and two flags are packed
        /// into index: bit 0 is is_cost and bit 1 is is_needBinded. For example, a cost item that
        /// must be bound gets 3. costMaterialNum adds up the required counts of all materials.
        /// </summary>
        public void FillStuffItems(MakeStuffItemInfo[] itemArr, out int costMaterialNum)
        {
            costMaterialNum = 0;
            if (MakeItemStuffList != null)
            {
                foreach (ListItemProxy sub in MakeItemStuffList)
                {
                    sub.GetItemData().Dispose();
                }
                MakeItemStuffList.RemoveAll();
                if (itemArr != null)
                {
                    foreach (var item in itemArr)
                    {
                        PictureItemView wrap = new PictureItemView
                        {
                            pictureId = item.itemID,
                            order = item.itemNum,
                        };
                        wrap.index = item.is_cost ? 1 : 0;
                        wrap.index += (item.is_needBinded) ? (1 << 1) : 0;
                        costMaterialNum = costMaterialNum + item.itemNum;
                        MakeItemStuffList.AddItem<ItemPictureRangeTrigger>(wrap);
                    }
                }
            }
        }

        public bool CanMakeByLevel(ItemMakeFormulaTemplate check)
        {
            if (check == null) return false;

            // Uses the work level at SelectedCategory. A missing work info or level list, or an
            // index past the end, counts as level 0.
            int skillLevel = 0;
            GBabyWorkInfo workInfo = BabyManager.Instance().WorkInfo;
            if (workInfo != null && workInfo.work_levels != null)
            {
                int skillIndex = SelectedCategory;
                if (skillIndex < workInfo.work_levels.Count)
                {
                    skillLevel = (short)workInfo.work_levels[skillIndex];
                }
            }
            bool ret = true;
            if (skillLevel < check.makeJobLevel)
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// A null formula or material list gives false, and an empty material list gives true. The
        /// check stops at the first material that falls short.
        /// </summary>
        public bool HasEnoughStuff(ItemMakeFormulaTemplate check)
        {
            if (check == null || check.stuffItems == null) return false;
            bool ret = true;
            foreach (var item in check.stuffItems)
            {
                int itemNum = 0;
                // Adds up matching stacks from both bags. A stack counts only if it is not out of
                // date, has state bit 0 set when binding is required, and is not Active when the
                // material is consumed.
                if (GameSingleton.GetZeroTypeBagItems() != null)
                {
                    foreach (IvtrItem itemIn in GameSingleton.GetZeroTypeBagItems().GetBagItemsById(item.itemID))
                    {
                        bool checkBind = true;
                        if (item.is_needBinded)
                        {
                            checkBind = (itemIn.State & 1) != 0;
                        }
                        bool checkCosume = item.is_cost ? (!itemIn.Active) : true;
                        if (!itemIn.OutOfDate && checkBind && checkCosume)
                        {
                            itemNum = itemNum + itemIn.Count;
                        }
                    }
                }
                if (ServerInventory.GetZeroTypeBagItems() != null)
                {
                    foreach (IvtrItem itemIn in ServerInventory.GetZeroTypeBagItems().GetBagItemsById(item.itemID))
                    {
                        bool checkBind = true;
                        if (item.is_needBinded)
                        {
                            checkBind = (itemIn.State & 1) != 0;
                        }
                        bool checkCosume = item.is_cost ? (!itemIn.Active) : true;
                        if (!itemIn.OutOfDate && checkBind && checkCosume)
                        {
                            itemNum = itemNum + itemIn.Count;
                        }
                    }
                }
                if (itemNum < item.itemNum)
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }

        public void RequestMake()
        {
            // Sends the work-info request with PendingTargetId and 0 as arguments.
            RequestSender.SendBabyWorkInfoGet(PendingTargetId, 0);
        }

        #endregion

        private void OnRootLoaded(Component com)
        {
            babySkillRoot.ShowBabySkill(true);
        }
    }
}
