/*
 * A modal system message box that binds itself to SysMessageController. ShowUp sets the
 * cancel-button label, opens the dialog and shows the buttons for the given style. While the
 * controller's current popup has a positive Delay, Update counts down from the time the dialog was
 * shown. It appends the seconds left to the cancel label and cancels automatically when the delay
 * runs out. The OK and cancel buttons forward to the controller.
 */
using UnityEngine;
using ListItems;

/// <summary>
/// 系统消息框。
/// </summary>
public class UIDlgMessageBox : MBDlgBase {
    private UILabel _content;
    private UILabel _labelCancel;

    private PopupMessage.MessageBoxStyle _style;

    private SysMessageController _controller;
    private string _prefix_cancel;
    private float _lastShow;

    protected override void OnPostInit() {
        _controller = UIControllerManager.GetUIController<SysMessageController>("UISysMessageController");
        _controller.BindMessageBox(this);

        _content = GetDlgItem<UILabel>("Label_message");

        GetEventHandler("Button_cancel").onClick = OnCancel;
        // The label's original text is kept as a prefix, so the countdown suffix is rebuilt from
        // it each frame instead of piling up.
        _labelCancel = GetDlgItem("Button_cancel").transform.GetComponentNull<UILabel>("Labe_cancel");
        if (_labelCancel != null) {
            _prefix_cancel = _labelCancel.text;
        }
        GetEventHandler("Button_confirm").onClick = OnOK;
        GetEventHandler("Button_confirmCenter").onClick = OnOK;
    }

    protected override void OnHideDialog() {
        if (_controller != null) {
            _controller.DismissIfCancellable();
        }
    }

    public void ShowUp(string msg, PopupMessage.MessageBoxStyle style) {
        if (_controller != null && _controller.CurrentPopup() != null && _controller.CurrentPopup().Delay() > 0) {
            // The initial suffix is the floored delay, in red markup, so a Delay of 5.7 shows the
            // cancel text followed by "(5)".
            _labelCancel.text = _prefix_cancel + "([ff0000]" + Mathf.Floor(_controller.CurrentPopup().Delay()) + "[-])";
        } else {
            _labelCancel.text = _prefix_cancel;
        }

        DoModal();

        _style = style;
        RefreshLayout(msg);
    }

    protected override void OnShowDialog() {
        _lastShow = Time.time;
    }

    private void Update() {
        if (_controller != null && _controller.CurrentPopup() != null && _controller.CurrentPopup().Delay() > 0) {
            // Example: Delay 5, shown at time 10. At 12.3 the label shows floor(5 - 2.3 + 0.5) =
            // 3, and from time 15 on OnCancel fires.
            if (Time.time - _lastShow >= _controller.CurrentPopup().Delay()) {
                OnCancel(null);
            }
            else {
                _labelCancel.text = _prefix_cancel + "([ff0000]" + Mathf.Floor((_controller.CurrentPopup().Delay() - (Time.time - _lastShow) + 0.5f)) + "[-])";
            }
        }
    }

    private void OnOK(GameObject go) {
        _controller.IsReady();
    }

    private void OnCancel(GameObject go) {
        _controller.CancelCurrent();
    }

    private void RefreshLayout(string msg) {
        if (_content == null) { Show(false); return; }
        
        _content.text = msg;
        
        // Confirm style shows cancel and confirm, and Default shows only the centered confirm; any
        // other style hides all three buttons.
        ShowItem("Button_cancel", _style == PopupMessage.MessageBoxStyle.Confirm);
        ShowItem("Button_confirm", _style == PopupMessage.MessageBoxStyle.Confirm);

        ShowItem("Button_confirmCenter", _style == PopupMessage.MessageBoxStyle.Default);
    }
}
