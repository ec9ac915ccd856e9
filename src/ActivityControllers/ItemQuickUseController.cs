/*
 * Keeps a list of quick-use items in step with inventory events and drives the quick-use panel.
 * Slot-added, count-changed, removed and stacked events feed AddItem, RefreshItem, RemoveItem and
 * RefreshItemList, which keep quickItems as copies of eligible items keyed by inventory position
 * and bag type. The last list entry is the item currently previewed; removing it moves the preview
 * back to the entry before it, and an empty list hides the panel. The panel arrives later through
 * SetRoot, so each UI step checks quickUseRoot first, and Unsubscribe must undo the four
 * subscriptions made in the constructor.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LANRAREL;
namespace ActivityControllers
{

    /// <summary>
    /// 快捷使用界面控制器
    /// </summary>
    public class ItemQuickUseController : global::ListItems.ControllerBase
    {

        /// <summary>
        /// 快捷使用界面
        /// </summary>
        UIItemQuickUseRoot quickUseRoot;
        /// <summary>
        /// 快捷使用列表
        /// </summary>
        List<IvtrItem> quickItems = new List<IvtrItem>();
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="rootName"></param>
        public ItemQuickUseController(string rootName)
            : base(rootName)
        {
            // Each handler receives a position and a bag type; Unsubscribe removes exactly these
            // four, so a handler added here needs its matching removal there.
            ItemInventory.OnSlotAdded += AddItem;
            ItemInventory.OnCountChanged += RefreshItem;
            ItemInventory.OnSlotRemoved += RemoveItem;
            ItemInventory.OnSlotStacked += RefreshItemList;
        }
        /// <summary>
        /// 析构方法
        /// </summary>
        public override void Unsubscribe()
        {
            ItemInventory.OnSlotAdded -= AddItem;
            ItemInventory.OnCountChanged -= RefreshItem;
            ItemInventory.OnSlotRemoved -= RemoveItem;
            ItemInventory.OnSlotStacked -= RefreshItemList;
            // Clearing the list and unloading the icon leaves nothing previewed once the
            // controller is torn down.
            quickItems.Clear();
            if (quickUseRoot != null)
            {
                quickUseRoot.UnloadIcon();
            }
        }
        /// <summary>
        /// 添加物品
        /// </summary>
        /// <param name="pos">物品所在背包位置</param>
        /// <param name="bagType">背包类型，0为常规背包，1为随身仓库</param>
        void AddItem(int pos, int bagType)
        {
            IvtrItem item = null;
            // Bag type 1 reads the portable storage through ServerInventory; any other value reads
            // the regular bag.
            if (bagType == 1)
            {
                item = ServerInventory.GetZeroTypeBagItems().GetItemAt(pos);
            }
            else
            {
                item = GameSingleton.GetZeroTypeBagItems().GetItemAt(pos);
            }
            if (item == null)
                return;
            if (CanQuickUse(item))
            {
                // The list holds a clone with Count and PosInInventory copied over; IsInLoop and
                // FindItem later match entries by PosInInventory and by isBabyItem, which they
                // compare against the bag type.
                if (quickItems != null && item != null && IsQuickUseType(item.Type))
                {
                    IvtrItem newItem = item.Clone();
                    newItem.Count = item.Count;
                    newItem.PosInInventory = item.PosInInventory;
                    // Appending makes this item the last entry, so it becomes the one StartRoutine
                    // returns and the panel previews.
                    quickItems.Add(newItem);
                    SetShow(true);
                }
            }
        }
        /// <summary>
        /// 刷新一个已添加物品
        /// </summary>
        /// <param name="pos">物品所在背包位置</param>
        /// <param name="bagType">背包类型，0为常规背包，1为随身仓库</param>
        void RefreshItem(int pos, int bagType)
        {
            if (IsInLoop(pos, bagType) && IsLastItem(pos))//先判断是否是最后一个已添加物品,如果是最后一个已添加物品那么在移除该物品后要切换当前物品到上一个已添加的物品处
            {
                // Only the last entry gets this far; count changes for earlier entries or for
                // items outside the list are ignored.
                IvtrItem lastItem = null;
                if (bagType == 1)
                {
                    lastItem = ServerInventory.GetZeroTypeBagItems().GetItemAt(pos);
                }
                else
                {
                    lastItem = GameSingleton.GetZeroTypeBagItems().GetItemAt(pos);
                }
                IvtrItem newItem = StartRoutine();//循环使用特效的物品
                if (lastItem != null && lastItem.Active && newItem != null && !newItem.Active)//当书商品是激活状态,并且用来循环使用的物品不是激活状态时切换背景,防止背包上的红色提示角标消失
                {
                    RemoveItem(pos, bagType);//切换当前预览的物品
                }
                else
                {
                    LoadIcon(pos, bagType);//设置物品图标
                }
            }
        }
        /// <summary>
        /// 移除一个已添加物品
        /// </summary>
        /// <param name="pos">物品所在背包位置</param>
        /// <param name="bagType">背包类型，0为常规背包，1为随身仓库</param>
        void RemoveItem(int pos, int bagType)
        {
            // Items that are not in the list are ignored, so removing a slot that was never added
            // has no effect.
            if (quickItems != null && IsInLoop(pos, bagType))
            {
                bool reset = false;
                // The reset only matters when another entry will remain; with a single entry,
                // removing it empties the list and the panel is hidden below instead.
                if (quickItems.Count > 1 && IsLastItem(pos))
                {
                    reset = true;
                }
                IvtrItem item = FindItem(pos, bagType);
                if (item != null)
                {
                    quickItems.Remove(item);
                }
                if (reset)
                {//重置一下循环
                    // After the removal StartRoutine yields the previous entry, and RefreshItem
                    // either reloads its icon or, if it fails the active check, removes it too,
                    // which can cascade through further entries. Example: with entries at
                    // positions 3 and 7, removing 7 sets reset, drops 7, and refreshes position 3.
                    IvtrItem temp = StartRoutine();
                    if (temp != null)
                    {
                        RefreshItem(temp.PosInInventory, temp.isBabyItem);
                    }
                }
                if (quickItems.Count == 0)
                {
                    SetShow(false);
                }
            }
        }
        /// <summary>
        /// 刷新已添加物品列表
        /// </summary>
        /// <param name="pos">物品所在背包位置</param>
        /// <param name="bagType">背包类型，0为常规背包，1为随身仓库</param>
        void RefreshItemList(int pos, int bagType)
        {
            // A stack event for an item that is already listed changes nothing here; count updates
            // reach it through RefreshItem.
            if (IsInLoop(pos, bagType) == false)
            {
                AddItem(pos, bagType);
            }
        }
        /// <summary>
        /// 判断某一物品是否已在循环当中
        /// </summary>
        /// <param name="pos">物品所在背包位置</param>
        /// <returns></returns>
        bool IsInLoop(int pos, int bagType)
        {
            // Matches on both position and bag type, so the same position in the two bags counts
            // as two different entries.
            int ps = pos;
            int bag = bagType;
            if (quickItems != null)
            {
                return quickItems.Exists((IvtrItem item) =>
                {
                    if (item.PosInInventory == ps && bag == item.isBabyItem)
                    {
                        return true;
                    }
                    return false;
                });
            }
            return false;
        }
        /// <summary>
        /// 通过物品在背包中的位置判断该物品是不是循环使用的最后一个物品
        /// </summary>
        /// <param name="pos">物品在背包中的位置</param>
        /// <returns>true or false</returns>
        bool IsLastItem(int pos)
        {
            // Compares only the position of the last entry, not its bag type; an empty list gives
            // false.
            if (quickItems != null && quickItems.Count > 0 && quickItems[quickItems.Count - 1].PosInInventory == pos)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取剩余的物品
        /// </summary>
        /// <returns></returns>
        public IvtrItem StartRoutine()
        {
            // Returns the last entry, which is the item currently previewed, or null when the list
            // is empty.
            if (quickItems != null && quickItems.Count > 0)
            {
                return quickItems[quickItems.Count - 1];
            }
            return null;
        }
        /// <summary>
        /// 通过物品位置和背包类型获取物品
        /// </summary>
        /// <param name="pos">物品所在背包位置</param>
        /// <param name="bagType">背包类型，0为常规背包，1为随身仓库</param>
        /// <returns>如果有物品返回物品，否则返回null</returns>
        IvtrItem FindItem(int pos, int bagType)
        {
            int ps = pos;
            int bag = bagType;
            if (quickItems != null)
            {
                // Returns the first entry with this position and bag type, or null when none
                // matches.
                return quickItems.Find((IvtrItem item) =>
                {
                    if (item.PosInInventory == ps && item.isBabyItem == bag)
                    {
                        return true;
                    }
                    return false;
                });
            }
            return null;
        }
        /// <summary>
        /// 关闭物品快捷预览
        /// </summary>
        public void Name()
        {
            // Removes the previewed entry through RemoveItem, so the preview moves back to the
            // previous entry, or the panel hides when no entry is left.
            IvtrItem item = StartRoutine();
            if (item != null)
            {
                RemoveItem(item.PosInInventory, item.isBabyItem);
            }
        }
        /// <summary>
        /// 可快捷使用的物品类型
        /// </summary>
        /// <param name="itemType"></param>
        /// <returns></returns>
        bool IsQuickUseType(Metadata.ItemType itemType)
        {
            // Only these item types can enter the list; AddItem checks this after CanQuickUse.
            if (itemType == Metadata.ItemType.IT_GIFT_BAG_ORDINARY
               || itemType == Metadata.ItemType.IT_GIFT_BAG_SELECT
               || itemType == Metadata.ItemType.IT_GIFT_BAG_RANDOM
               || itemType == Metadata.ItemType.IT_MoneyExp
               || itemType == Metadata.ItemType.IT_ITEM
               || itemType == Metadata.ItemType.IT_ADORMENT
               || itemType == Metadata.ItemType.IT_FLY_ADORNMENT
               || itemType == Metadata.ItemType.IT_LOTTERY_CHARGE)//普通礼包、
                return true;
            else
                return false;
        }
        bool CanQuickUse(IvtrItem item)
        {
            // An item whose ID appears in the shield config's item_ids is blocked; without that
            // config no item is blocked this way.
            Metadata.ShieldItemConfig shieldItemConfig = Metadata.Config.Item<Metadata.ShieldItemConfig>();
            bool hasShortcutUseItem = false;
            if (shieldItemConfig != null)
            {
                foreach (int itemID in shieldItemConfig.item_ids)
                {
                    if (itemID == item.ID)
                    {
                        hasShortcutUseItem = true;
                        break;
                    }
                }
            }
            ActivityMainController controller = UIControllerManager.GetUIController<ActivityMainController>("UIActivityMainController");
            TigerLotteryController controller1 = UIControllerManager.GetUIController<TigerLotteryController>("UILotteryTigerController");
            // Any one condition blocks the item: a PlayRoom world, the activity main controller
            // reporting ready, the lottery controller's GetTicketCount returning true, a
            // bag-type-1 item while the local player's RigLink is null, or an ID found in the
            // shield list.
            if (Gameplay.WorldBase.Current().WorldType() == Metadata.WorldType.PlayRoom
                || (controller != null && controller.IsReady() || (controller1 != null && controller1.GetTicketCount()))
                || ((item.isBabyItem == 1 && Gameplay.LocalPlayer.GetInstance().RigLink() == null) || hasShortcutUseItem)//宠物装备道具不可打开
                )//活动直播间不能快捷弹出
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 加载完成
        /// </summary>
        /// <returns></returns>
        public override IEnumerator CreateRoutine()
        {
            return null;
        }
        /// <summary>
        /// 设置显示
        /// </summary>
        /// <param name="bShow"></param>
        void SetShow(bool bShow)
        {
            // The load request runs on every call; the callback shows or hides the panel only if
            // SetRoot has already supplied quickUseRoot, so a call made before that changes
            // nothing on screen.
            DanceGame.DialogManager.Instance().GetUI(typeof(UIItemQuickUseRoot), (Component go) =>
            {
                if (quickUseRoot != null)
                {
                    quickUseRoot.ShowDlg(bShow);
                }
            });
        }
        /// <summary>
        /// 加载图标
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="bagType"></param>
        void LoadIcon(int pos, int bagType)
        {
            // Reads the current inventory item instead of the stored clone, so the icon matches
            // what the slot holds now.
            if (quickUseRoot != null)
            {
                IvtrItem item = null;
                if (bagType == 1)
                {
                    item = ServerInventory.GetZeroTypeBagItems().GetItemAt(pos);
                }
                else
                {
                    item = GameSingleton.GetZeroTypeBagItems().GetItemAt(pos);
                }
                if (item != null)
                {
                    quickUseRoot.LoadIcon(item);
                }
            }
        }
        /// <summary>
        /// 展示是否已经在外部视图
        /// </summary>
        /// <returns></returns>
        public bool IsReady()
        {
            // Gives false until SetRoot supplies a panel; after that it reports whether the panel
            // is shown.
            if (quickUseRoot != null)
            {
                return quickUseRoot.IsShow();
            }
            return false;
        }
        /// <summary>
        /// 设置快捷界面
        /// </summary>
        /// <param name="go"></param>
        public void SetRoot(UIItemQuickUseRoot go)
        {
            // Ready follows whether a panel is present, so passing null marks the controller as
            // not ready.
            quickUseRoot = go;
            if (quickUseRoot == null)
            {
                Ready = false;
            }
            else
            {
                Ready = true;
            }
        }
    }
}
