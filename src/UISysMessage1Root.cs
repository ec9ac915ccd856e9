/*
 * Creates the system message box, the left message-icon dialog, the offline status marquee dialog
 * and the first-recharge dialog before init. After init it wires the status button to
 * SysStatusController and binds itself, so the controller can set the status hint and open the
 * first-recharge dialog.
 */
using UnityEngine;
using ListItems;

public class UISysMessage1Root : MBRootBase {

    private SysStatusController _controller;

    private MarqueeLabelEffect _labelStatus;
    private MBDlgBase _dlgSysStatus;
    private UIFirstRechargeDlg _dlgFirstRecharge;

    protected override void OnPreInit() {
        // 创建有关对话框

        this.CreateDialog<UIDlgMessageBox>("dialog_sysmessage1"); // 系统消息
        this.CreateDialog<UILeftMessageIconDlg>("dialog_sysMessageLeft"); // 左边消息提醒

        // Only the status and first-recharge dialogs are kept; the other two bind themselves to
        // their controllers in their own OnPostInit.
        _dlgSysStatus = this.CreateDialog<MBDlgBase>("dialog_offlineNotification").GetComponent<MBDlgBase>(); // 系统跑马灯
        _dlgFirstRecharge = this.CreateDialog<UIFirstRechargeDlg>("dialog_sysMessage2").GetComponent<UIFirstRechargeDlg>();
    }

    protected override void OnPostInit() {
        _controller = UIControllerManager.GetUIController<SysStatusController>("UISysStatusController");

        _labelStatus = MarqueeLabelEffect.MakeMarqueeLabel(_dlgSysStatus.GetDlgItem("Button_offlineNotification").transform.Find("Label").GetComponent<UILabel>());

        _dlgSysStatus.GetEventHandler("Button_offlineNotification").onClick = delegate(GameObject go) {
            _controller.StartRoutine();
        };

        _controller.BindStatusRoot(this);
    }

    public void SetSystemStatusHint(string hint) {
        // A null or empty hint hides the status dialog; any other text shows it and sets the
        // marquee label.
        if (ExtendedString.IsNullOrEmpty(hint)) {
            if (_dlgSysStatus.IsShow()) _dlgSysStatus.Show(false);
            return;
        }

        if (!_dlgSysStatus.IsShow()) _dlgSysStatus.Show(true);
        _labelStatus.text = hint;
    }

	public void ShowFirstRechargeDlg()
	{
		if (_dlgFirstRecharge != null)
            _dlgFirstRecharge.Show(true);
	}
}
