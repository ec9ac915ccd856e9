/*
 * Collects a mood text before the user joins meet matching. The confirm button's background is
 * active only while the input holds text, which is checked on every input change and again on
 * show, after the text is cleared. Confirm sends SendDatingAttend with the text's hash code when
 * the text's Octets size is at most 30, and otherwise shows system message 350. Cancel hides the
 * dialog.
 */
using UnityEngine;
using LANRAREL;
using LANRAREL.Common;
using ActivityControllers;
using ListItems;

public class UIMeetMoodInputDlg : MBDlgBase
{
    UIImageButton _buttonConfirm = null;
    UIImageButton _buttonCancel = null;
    UIInput _inputMood = null;

    protected override void OnPostInit()
    {
        InitUIComponent();
        RegisterEvent();
    }

    private void InitUIComponent()
    {
        // The control fields are filled only when an MBDlgBase component is on this object.
        MBDlgBase component = GetComponent<MBDlgBase>();
        if (component != null)
        {
            _buttonConfirm = GetDlgItem<UIImageButton>("Button_confirm");
            _buttonCancel = GetDlgItem<UIImageButton>("Button_cancel");
            _inputMood = GetDlgItem<UIInput>("Input");
        }
    }

    private void RegisterEvent()
    {
        UIEventListener.Get(_buttonConfirm.gameObject).onClick += onConfirm;
        UIEventListener.Get(_buttonCancel.gameObject).onClick += (GameObject g) => { Show(false); };

        UIEventListener.Get(_inputMood.gameObject).onInputChanged += UpdateButtonState;
    }

    private void onConfirm(GameObject go)
    {
        if (_inputMood == null || _inputMood.text.IsNullOrEmpty())
            return;

        Octets o = new Octets(_inputMood.text);

        // A text whose Octets size is 31 shows the popup and sends nothing, while a size of 30 is
        // accepted.
        if (o.size() > 30)
        {
            SysMessageController.PopupById(350);
            return;
        }

        // Only the hash of the text is sent. This handler does not hide the dialog; the root's
        // ShowMatchingPage and CloseMeetMoodInputUI do that.
        FriendMatchManager.GetInstance().SendDatingAttend(_inputMood.text.GetHashCode());
    }

    protected override void OnShowDialog()
    {
        if (_inputMood != null) 
            _inputMood.text = "";

        // The state is refreshed directly so the confirm button starts inactive for the cleared
        // text.
        UpdateButtonState(_inputMood.gameObject, _inputMood);
    }

    private void UpdateButtonState(GameObject go, UIInput input)
    {
        if (_inputMood.text.IsNullOrEmpty())
        {
            UIHelper.SetBackgroundActive(_buttonConfirm.gameObject, false);
        }
        else
        {
            UIHelper.SetBackgroundActive(_buttonConfirm.gameObject, true);
        }
    }

}
