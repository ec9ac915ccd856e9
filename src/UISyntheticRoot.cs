/*
 * Root of the synthesis screen. It creates the shared background and the child dialogs, and keeps
 * a stack of the catalog, quick-synthesis and formula dialogs for back navigation. Each Show
 * method goes through PreShow, which puts the background up, hides the current top and pushes the
 * new dialog before filling it. The background's back button and back event pop the stack through
 * OnCloseDialog. After init, the root registers itself with SyntheticController and as Instance,
 * and it forwards combine replies and item-description requests to the dialogs.
 */
using System;
using System.Collections.Generic;
using LANRAREL;
using ListItems;

internal class UISyntheticRoot : MBRootBase
{
    #region 对话框

    SyntheticController _controller = null;
    Action onback = null;

    MBDlgBase _dlgBack = null;
    UIQuickSynthetic _dlgQuickSynthetic = null;//快速锻造
    UISyntheticViewer _dlgSyntheticViewer = null;//锻造界面
    UISynthetic _dlgSynthetic = null;//锻造
    UIGiftBagViewer _dlgGiftBagViewer = null;
    UIItemDescription _dlgItemDescription = null;

    /// <summary>
    /// Holds the dialogs opened through PreShow, with the top one visible. The gift-bag viewer and
    /// the item description are shown directly and never pushed.
    /// </summary>
    Stack<MBDlgBase> diglist = new Stack<MBDlgBase>();

    /// <summary>
    /// Clears the controller's reference here as well as in OnRelease.
    /// </summary>
    private void OnDestroy()
    {
        this._controller.SetSyntheticRoot(null);
    }

    protected override void OnPreInit()
    {
        this._controller = UIControllerManager.GetUIController<SyntheticController>("UISyntheticController");

        //shop背景
        this._dlgBack = CreateDialog<MBDlgBase>("dialog_synthesizeCommon").GetComponent<MBDlgBase>();

        // Only the background's back event pops the stack. The three stacked dialogs below get
        // back handlers that just return false, and their modal type is None.
        this._dlgBack.EventBackButton = delegate(MBDlgBase dlg, object[] param)
        {
            this.OnCloseDialog();
            return true;
        };
        //shop背景-关闭按钮
        UIEventListener.Get(_dlgBack.transform.GetChildByName("Button_back").gameObject).onClick = delegate(UnityEngine.GameObject g)
        {
            this.OnCloseDialog();
        };
        //快速锻造
        this._dlgQuickSynthetic = CreateDialog<UIQuickSynthetic>("dialog_quickSynthesize").GetComponent<UIQuickSynthetic>();
        this._dlgQuickSynthetic.DlgModalType = MBDlgBase.ModalType.None;
        this._dlgQuickSynthetic.EventBackButton = (dlg, param) => { return false; };

        //锻造界面
        this._dlgSyntheticViewer = CreateDialog<UISyntheticViewer>("dialog_synthesizeCatalog").GetComponent<UISyntheticViewer>();
        this._dlgSyntheticViewer.DlgModalType = MBDlgBase.ModalType.None;
        this._dlgSyntheticViewer.EventBackButton = (dlg, param) => { return false; };

        //锻造
        this._dlgSynthetic = this.CreateDialog<UISynthetic>("dialog_synthesizeItem").GetComponent<UISynthetic>();
        this._dlgSynthetic.DlgModalType = MBDlgBase.ModalType.None;
        this._dlgSynthetic.EventBackButton = (dlg, param) => { return false; };

        this._dlgGiftBagViewer = CreateDialog<UIGiftBagViewer>("dialog_checkGiftBagContent").GetComponent<UIGiftBagViewer>();
        this._dlgItemDescription = this.CreateDialog<UIItemDescription>("dialog_itemDescription").GetComponent<UIItemDescription>();
    }

    protected override void OnPostInit()
    {
        Instance = this;
        this._controller.SetSyntheticRoot(this);
    }

    protected override void OnRelease()
    {
        Instance = null;
        this._controller.SetSyntheticRoot(null);
    }

    #region 显示和关闭界面

    public void ShowGiftBagViewer(Metadata.GiftBagTemplate template)
    {
        this._dlgGiftBagViewer.ShowDialog(template);
    }

    //显示锻造界面
    public void ShowSyntheticViewer(int catalog1 = -1, int catalog2 = -1)
    {
        PreShow(_dlgSyntheticViewer, () =>
        {
            this._dlgSyntheticViewer.ShowDialog(catalog1, catalog2);
        });
    }

    //显示快速锻造界面
    public void ShowQuickSynthetic(int itemID)
    {
        PreShow(_dlgQuickSynthetic, () =>
        {
            this._dlgQuickSynthetic.Show(itemID);
        });
    }

    //显示装备锻造界面
    public void ShowSynthetic(string name, Metadata.ItemSyntheticFormulaTemplate itemTemplate)
    {
        PreShow(_dlgSynthetic, () =>
        {
            this._dlgSynthetic.Show(name, itemTemplate);
        });
    }

    //关闭界面
    public void CloseAll()
    {
        // Emptying the stack means the next PreShow starts with no stale entries.
        this.diglist.Clear();
        this._dlgBack.Show(false);
        this._dlgQuickSynthetic.Show(false);
        this._dlgSyntheticViewer.Show(false);
        this._dlgSynthetic.Show(false);
        this._dlgGiftBagViewer.Show(false);
        this._dlgItemDescription.Show(false);
    }

    //关闭界面
    private void OnCloseDialog()
    {
        // Pops and hides the top dialog, then calls DoModal on the one below; if none remain, the
        // background hides too. Example: opening the viewer and then the formula dialog gives
        // [viewer, formula]. One back press shows the viewer again, and a second hides both the
        // viewer and the background.
        if (this.diglist.Count > 0)
        {
            var dlg = diglist.Pop();
            dlg.Show(false);

            if (this.diglist.Count > 0)
            {
                var peek = diglist.Peek();
                peek.DoModal();
                return;
            }
        }

        this._dlgBack.Show(false);
    }

    //加入关闭队列
    private void PreShow(MBDlgBase dlg, System.Action action)
    {
        // Showing a dialog that is already on top pushes it again, so it then takes one more back
        // press to leave.
        this._dlgBack.DoModal();

        if (this.diglist.Count > 0)
        {
            var peek = diglist.Peek();
            peek.Show(false);
        }

        this.diglist.Push(dlg);

        action();
    }

    #endregion

    public void OnSynthetic(ItemCombine_Re cmd)
    {
        if (this._dlgSynthetic.IsShow()) 
        {
            this._dlgSynthetic.OnSynthetic(cmd);
        }
    }

    public void ShowItem(int itemID, ItemDisplay itemDisplay)
    {
        if (this._dlgItemDescription != null)
            this._dlgItemDescription.ShowDialog(itemID, itemDisplay);
    }

    #endregion

    public static UISyntheticRoot Instance { get; private set; }
}
