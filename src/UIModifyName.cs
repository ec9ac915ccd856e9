/*
 * A name-editing dialog. UpdateUI stores the current name and a callback, and showing the dialog
 * clears the input. The confirm button is greyed while the input is empty. Confirming with text
 * passes it to the callback and hides the dialog; cancel just hides it.
 */
using UnityEngine;
using ActivityControllers;

public class UIModifyName : MBDlgBase
{
    public const string DialogName = "dialog_editName";

    // UI元素
    private string _curName;
    private System.Action<string> callback;

    private UIInput _inputNewName;
    private UIImageButton _buttonConfirm;
    private UIImageButton _buttonCancel;

    public UIModifyName()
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
            _buttonConfirm = root.GetDlgItem<UIImageButton>("Button_confirm");
            _buttonCancel = root.GetDlgItem<UIImageButton>("Button_cancel");
            _inputNewName = root.GetDlgItem<UIInput>("Input_name");

        }
    }

    public void UpdateUI(string curName, System.Action<string> callback)
    {
        // A null curName keeps the previous value; _curName is written only here.
        if (curName != null)
            _curName = curName;
        this.callback = callback;
    }
    private void _RegisterEvent()
    {
        UIEventListener.Get(_buttonConfirm.gameObject).onClick += onConfirm;

        UIEventListener.Get(_buttonCancel.gameObject).onClick += delegate(GameObject g)
        {
            Show(false);
        };

        // 在edit框内，输入内容发生改变，调用
        UIEventListener.Get(_inputNewName.gameObject).onInputChanged += UpdateButtonState;
    }
    
    #region UI事件
    private void onConfirm(GameObject go)
    {
        // Empty input returns without hiding, so the dialog stays open.
        if (_inputNewName == null || _inputNewName.text.IsNullOrEmpty())
            return;

        if (callback != null)
            callback(_inputNewName.text);

        Show(false);
    }
    #endregion

    // When the dialog is shown, the input is reset so that it does not start with the old string.
    protected override void OnShowDialog()
    {
        if (_inputNewName != null)
        {
            _inputNewName.text = string.Empty;
        }

        // Recomputed after clearing so confirm starts greyed out.
        UpdateButtonState(_inputNewName.gameObject, _inputNewName);
    }

    // 判断edit框是否有字符，如果没有，则确定按钮置灰
    private void UpdateButtonState(GameObject go, UIInput input)
    {
        // Only the confirm background is toggled; onConfirm still checks the text itself.
        if (_inputNewName.text.IsNullOrEmpty())
            UIHelper.SetBackgroundActive(_buttonConfirm.gameObject, false);
        else // 然后如果edit框有字符，按钮可以点击
            UIHelper.SetBackgroundActive(_buttonConfirm.gameObject, true);
    }
}
