/*
 * Job selection dialog for the selected baby. Clicking a checkbox records a job index, and OK
 * sends a start-work request for the selected baby with that index before closing; without a
 * choice it pops the configured hint and closes. The close button only hides the dialog.
 */
using LANRAREL.Common;
using UnityEngine;
using DanceGame;
using ActivityControllers;
using ListItems;

public class UIBabyChooseJob : MBDlgBase
{
    public const string DialogName = "dialog_choosejob";

    private BabyInfoController _controller;

    private UIImageButton _btnOK;

    private UIImageButton _btnClose;

    private UICheckbox _checkMagician;

    private UICheckbox _checkDesigner;

    private UICheckbox _checkStylist;

    /// <summary>
    /// -1 means no choice yet; nothing resets the value when the dialog closes, so reopening keeps
    /// the last choice.
    /// </summary>
    private int _JobChooseIdx = -1;
    protected override void OnPostInit()
    {
        this._InitUIComponent();
        this._RegisterEvent();
    }

    private void _InitUIComponent()
    {
        MBDlgBase component = base.GetComponent<MBDlgBase>();
        
        if (component != null)
        {
            this._btnOK = component.GetDlgItem<UIImageButton>("Button_ok");
            this._btnClose = component.GetDlgItem<UIImageButton>("Button_close");
            this._checkMagician = component.GetDlgItem<UICheckbox>("Checkbox_magician");
            // The Checkbox_designer control is held in _checkStylist and so sets index 2, while
            // Checkbox_tailor is held in _checkDesigner and sets 1.
            this._checkStylist = component.GetDlgItem<UICheckbox>("Checkbox_designer");
            this._checkDesigner = component.GetDlgItem<UICheckbox>("Checkbox_tailor");
            this._controller = UIControllerManager.GetUIController<BabyInfoController>("UIBabyInfoController");
        }
    }

    private void _RegisterEvent()
    {
        UIEventListener.Get(this._btnClose.gameObject).onClick += delegate (GameObject g)
        {
            this.Show(false);
        };
        UIEventListener.Get(this._btnOK.gameObject).onClick += OnJobChooseConfirm;
        UIEventListener.Get(this._checkMagician.gameObject).onClick += OnJobMagicianChoose;
        UIEventListener.Get(this._checkDesigner.gameObject).onClick += OnJobDesignerChoose;
        UIEventListener.Get(this._checkStylist.gameObject).onClick += OnJobStylistChoose;
    }

    /// <summary>
    /// The request is sent only when the controller's selected detail and its brief exist; the
    /// dialog closes either way.
    /// </summary>
    private void OnJobChooseConfirm(GameObject go)
    {
        if (_JobChooseIdx >= 0)
        {
            BabyManager.BabyDetail babyInfo = this._controller.GetSelectedBabyDetail();
            if (babyInfo != null && babyInfo.Brief != null)
            {
                BabyRequests.reqStartBabyWork(babyInfo.Brief.id, _JobChooseIdx);
            }
            this.Show(false);
        }
        else
        {
            SysMessageController.Popup(BabyManager.BabyConfig2.chooseJob_hint, PopupMessage.MessageBoxStyle.Default, true);
            this.Show(false);
        }
    }

    /// <summary>
    /// Indices as sent to reqStartBabyWork: magician 0, designer 1, stylist 2; the last clicked
    /// checkbox wins.
    /// </summary>
    private void OnJobMagicianChoose(GameObject go)
    {
        _JobChooseIdx = 0;
    }

    private void OnJobDesignerChoose(GameObject go)
    {
        _JobChooseIdx = 1;
    }

    private void OnJobStylistChoose(GameObject go)
    {
        _JobChooseIdx = 2;
    }
}
