/*
 * Root for the VIP screens. It creates the award, settings and show dialogs, exposes itself
 * through a static Instance and binds itself to the VipController so the controller can drive
 * them. The binding is set in OnPostInit and cleared in both OnRelease and OnDestroy. UpdateInfo
 * refreshes the show and settings dialogs together.
 */
using ListItems;
using UnityEngine;

public class UIVIPRoot : MBRootBase
{
    private VipController _controller;

    private UIDialogVipAward _dlgVipAward;
    private UIDialogVipSetting _dlgVipSetting;
    private UIDialogVipShow _dlgVipShow;

    public static UIVIPRoot Instance
    {
        get;
        private set;
    }
    public bool Visible
    {
        get
        {
            // True while the show dialog is visible.
            return _dlgVipShow.IsShow();
        }
    }

    private void OnDestroy()
    {
        _controller.BindVipRoot(null);
    }

    protected override void OnPreInit()
    {
        _controller = UIControllerManager.GetUIController<VipController>("UIVIPController");

        // Each dialog is created by prefab name, and its component is kept for later calls.
        _dlgVipAward = CreateDialog<UIDialogVipAward>("dialog_vipAward").GetComponent<UIDialogVipAward>();
        _dlgVipSetting = CreateDialog<UIDialogVipSetting>("dialog_vipSettings").GetComponent<UIDialogVipSetting>();
        _dlgVipShow = CreateDialog<UIDialogVipShow>(UIDialogVipShow.DialogName).GetComponent<UIDialogVipShow>();
    }

    protected override void OnPostInit()
    {
        Instance = this;
        _controller.BindVipRoot(this);
    }

    protected override void OnRelease()
    {
        Instance = null;
        _controller.BindVipRoot(null);
    }

    public void ShowSetting()
    {
        _dlgVipSetting.DoModal();
    }

    public void Show(bool visible)
    {
        _dlgVipShow.Show(visible);
    }

    public void UpdateInfo()
    {
        _dlgVipShow.UpdateInfo();
        _dlgVipSetting.UpdateInfo();
    }

    public void ShowAward(int vip)
    {
        // Passes the VIP level through to the award dialog.
        _dlgVipAward.ShowDialog(vip);
    }
}
