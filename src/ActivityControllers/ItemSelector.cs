/*
 * Holds two item controllers. ItemSelector keeps the filter and callback passed to Open, lists the
 * inventory items that pass the filter through FilterInventory, and hands the confirmed selection
 * to the callback. ItemUseController opens the use dialog for one item and wires the dialog's add,
 * decrease, input and confirm events once per dialog instance. It keeps the chosen count between 1
 * and the item's stack count and sends a use command on confirm.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Metadata;
using LANRAREL;
namespace ActivityControllers
{
	public class ItemSelector : global::ListItems.ControllerBase
    {

        public delegate bool ItemFilter (IvtrItem item);

        ItemFilter filter;
        System.Action<Dictionary<int, int>, int> callback;

        UIItemSelectDlg selectDlg;

        public ItemSelector (string rootName)
            : base (rootName)
        {
        }

        public void SetSelectDlg (UIItemSelectDlg dlg)
        {
            selectDlg = dlg;
        }

        public void Open (ItemFilter fun, System.Action<Dictionary<int, int>, int> cb)
        {
            filter = fun;
            callback = cb;
            DanceGame.DialogManager.Instance().GetUI (typeof (UIItemSelectDlg), this.OnSelectDlgLoaded);
        }

        public List<IvtrItem> FilterInventory (int type, int roleid, global::Gameplay.ItemSortRule inventory)
        {
            List<IvtrItem> list = new List<IvtrItem> ();
            foreach (IvtrItem curItem in Game.Instance.Inventory.FilterItems (type, roleid, inventory)) {
                // A null filter lets every item through; otherwise only items for which the filter
                // returns true are kept.
                if (filter == null || filter (curItem)) {
                    list.Add (curItem);
                }
            }

            return list;
        }

        public void Confirm (Dictionary<int, int> items, int itemNumb)
        {
            // With no callback from Open, confirming does nothing.
            if (callback != null) {
                callback (items, itemNumb);
            }
        }

        void OnSelectDlgLoaded (Component go)
        {
            // Uses the dialog stored by SetSelectDlg, which must be set by the time loading
            // completes.
            selectDlg.DoModal ();
        }
    }


        /// <summary>
        /// 快速使用界面控制器
        /// </summary>
        public class ItemUseController : global::ListItems.ControllerBase
        {
        int useCount;//当前选择的使用次数
        /// <summary>
        /// 需要使用的物品
        /// </summary>
        IvtrItem useItem;
        /// <summary>
        /// 使用物品UI;
        /// </summary>
        UIDlgItemUse useDlg;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="rootName">UI根节点名字</param>
        public ItemUseController (string rootName)
            : base (rootName)
        {

        }

        /// <summary>
        /// 加载完成
        /// </summary>
        /// <returns></returns>
        public override IEnumerator CreateRoutine ()
        {
            return null;
        }

        void AssignModal (UIDlgItemUse dlg)
        {
            // Returning early for the same dialog keeps each handler from being attached twice
            // when Open is called again.
            if (dlg == useDlg)
                return;
            useDlg = dlg;
            useDlg.onClickAdd += OnClickAdd;
            useDlg.onClickConfirm += OnClickConfirm;
            useDlg.onClickDec += OnClickDec;
            useDlg.onInput += OnInput;
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        public void Open (IvtrItem curItem)
        {
            useItem = curItem;
            DanceGame.DialogManager.Instance().GetUI (typeof (UIDlgItemUse), QueryItemUse);
        }

        /// <summary>
        /// 加次数
        /// </summary>
        void OnClickAdd ()
        {
            SetItemNumb (useCount + 1);
            RefreshNumb ();
        }

        /// <summary>
        /// 减次数
        /// </summary>
        void OnClickDec ()
        {
            SetItemNumb (useCount - 1);
            RefreshNumb ();
        }

        /// <summary>
        /// 输入框输入
        /// </summary>
        /// <param name="v"></param>
        void OnInput (UIInput v)
        {
            // Input is validated against the range 1 to the stack count, falling back to useCount;
            // unlike the buttons, this path does not call RefreshNumb.
            SetItemNumb (UIHelper.ValidateNumericInput (v, useCount, 1, useItem.Count));
        }

        /// <summary>
        /// 确认使用
        /// </summary>
        void OnClickConfirm ()
        {
            // Sends the current count and the item's inventory position; the dialog is hidden only
            // if one was assigned.
            Gameplay.ProtocolSender.SendCommand (new LANRAREL.ItemUse ()
            {
                count = useCount,
                pos = useItem.PosInInventory

            });

            if (useDlg != null)
            {
                useDlg.Show (false);
            }
        }

        /// <summary>
        /// 设置使用次数
        /// </summary>
        /// <param name="value"></param>
        void SetItemNumb (int value)
        {
            //超过背包中的数量
            if (value > useItem.Count)
            {
                // A value above the stack count keeps the previous count instead of clamping to
                // the maximum, and any value at or below zero becomes 1. Example: with 5 in the
                // stack and useCount 5, Add asks for 6 and the count stays 5; with useCount 1, Dec
                // asks for 0 and the count becomes 1.
                value = useCount;
            }
            if (value <= 0)
            {
                value = 1;
            }
            useCount = value;
        }

        /// <summary>
        /// 刷新使用次数
        /// </summary>
        void RefreshNumb ()
        {
            if (useDlg != null)
            {
                useDlg.RefreshCount (useCount);
            }
        }

        /// <summary>
        /// 销毁方法
        /// </summary>
        public override void Unsubscribe ()
        {
            // Detaches only from the current dialog, which is the one AssignModal wired last.
            if (useDlg != null)
            {
                useDlg.onClickAdd -= OnClickAdd;
                useDlg.onClickConfirm -= OnClickConfirm;
                useDlg.onClickDec -= OnClickDec;
                useDlg.onInput -= OnInput;
            }
        }

        /// <summary>
        /// 请求使用
        /// </summary>
        void QueryItemUse (Component com)
        {
            // The loaded component is cast to UIDlgItemUse and wired before use, and the count
            // starts at the whole stack.
            AssignModal (com as UIDlgItemUse);
            useDlg.DoModal ();
            useCount = useItem.Count;
            RefreshNumb ();

        }
    }
}
