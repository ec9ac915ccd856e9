/*
 * Lets the player pick a baby's gender with a boy checkbox and a girl checkbox. UpdateUI stores
 * the current gender and a callback, and OnShowDialog uses the stored gender to preset the boxes.
 * Confirm passes the chosen gender to the callback and closes the dialog, while Cancel closes it
 * without calling the callback.
 */
using UnityEngine;
using App.Layout;

public class UIChangeSex : MBDlgBase
{
	/// <summary>
	/// The name of this dialog .
	/// </summary>
	public const string DialogName = "dialog_chooseSex";

    private int _curGender ;


	/// <summary>
	/// On update
	/// </summary>
	public void UpdateUI(int gender,System.Action<int> callback)
	{
        this._curGender = gender;
		this.callback = callback;

	}

	protected override void OnPostInit()
	{
		_InitUIComponent();
		_RegisterEvent();
	}

    private UILabel _labelMessage = null;
    private  UICheckbox _cboxBoy= null;
    private  UICheckbox _cboxGirl= null;
    private  UIImageButton _buttonConfirm = null;
    private  UIImageButton _buttonCancel = null;

	private void _InitUIComponent()
	{
        // Controls are looked up through the MBDlgBase component on this object; without one the
        // fields stay null.
        MBDlgBase dlg = this.GetComponent<MBDlgBase>();
        if (dlg != null) {
            _labelMessage = dlg.GetDlgItem<UILabel>("Label_message");
            _buttonConfirm = dlg.GetDlgItem<UIImageButton>("Button_confirm");
            _buttonCancel = dlg.GetDlgItem<UIImageButton>("Button_cancel");
            _cboxBoy = dlg.GetDlgItem<UICheckbox>("checkbox_boy");
            _cboxGirl = dlg.GetDlgItem<UICheckbox>("checkbox_girl");
        }
	}

	private void _RegisterEvent()
	{
		UIEventListener.Get(_buttonConfirm.gameObject).onClick += onConfirm;
		// Cancel only hides the dialog; the callback is not invoked.
		UIEventListener.Get(_buttonCancel.gameObject).onClick += delegate(GameObject go) 
		{
			Show(false);
		};
	}

	private void onConfirm (GameObject go)
	{
        DebugLog.LogFormat("~~~~~~将baby性别{0}修改成{1}~~~~~~~", new object[] { _curGender, GenderSelected });
		if (callback != null)
		{
			callback(GenderSelected);
		}
		this.Show(false);
	}

	protected override void OnShowDialog()
	{
        SetCurrentSexChoose();
	}

    void SetCurrentSexChoose()
    {
        //default
        if (null != _cboxBoy && null != _cboxGirl)
        {
            _cboxBoy.isChecked = false;
            _cboxGirl.isChecked = false;
            // A current gender of 0 checks the boy box and any other value checks the girl box,
            // the mapping used by GenderSelected.
            if (_curGender == 0) {
                _cboxBoy.isChecked = true;
            } else {
                _cboxGirl.isChecked = true;
            }
        } 
    }

    private void UpdateButtonState(GameObject go, bool state)
    {
    }

	#region properties

	public int GenderSelected
	{
		// Boy maps to 0, girl to 1, and neither checked to 3. Boy wins if both are checked.
		get{return _cboxBoy.isChecked ? 0 : (_cboxGirl.isChecked ? 1 : 3);}
	}

	private bool hasChange
	{
		get
		{
            return !(_curGender == GenderSelected);
		}
	}

	private System.Action<int> callback;

	#endregion
}
