/*
 * Break-up dialog: ShowDialog stores the partner's name and opens it modally, and each button asks
 * for confirmation before sending a normal or forced break-up request for the local player's lover
 * id. The dialog hides as soon as a button is pressed, without waiting for the popup's answer.
 */
using UnityEngine;

public class UIBreakUp : MBDlgBase
{
    public const string DialogName = "dialog_breakUp";

    private string lover;

    private UIImageButton Button_breakUP, Button_forceBreakUP, Button_cancel;

    /// <summary>
    /// Read once when the component is created; supplies the popup texts and the forced break-up
    /// cost.
    /// </summary>
    private Metadata.PersonalInfoString config = Metadata.Config.Item<Metadata.PersonalInfoString>();

    protected override void OnPostInit()
    {
        _InitUIComponent();

        _RegisterEvent();
    }

    private void _InitUIComponent()
    {
        MBDlgBase mbDlg = base.GetComponent<MBDlgBase>();
        if (mbDlg != null)
        {
            Button_breakUP = mbDlg.GetDlgItem<UIImageButton>("Button_breakUP");
            Button_cancel = mbDlg.GetDlgItem<UIImageButton>("Button_cancel");
            Button_forceBreakUP = mbDlg.GetDlgItem<UIImageButton>("Button_forceBreakUP");
        }
    }

    private void _RegisterEvent()
    {
        // Handlers are added with +=, so they stack if this registration runs more than once.
        UIEventListener.Get(Button_breakUP.gameObject).onClick += (g) =>
        {
            // lover is read at click time, so the name is the one passed to the latest ShowDialog.
            var dlg = ListItems.SysMessageController.Popup(string.Format(config.textNotify_BreakLove, lover), ListItems.PopupMessage.MessageBoxStyle.Confirm);
            dlg.OnOk = (ListItems.MessageContext context) =>
            {
                ActivityControllers.CoupleManager.GetInstance().ApplyForBreakUp(Gameplay.LocalPlayer.GetInstance().LoverId());
            };
			dlg.Delay(30.0f);
            Show(false);
        };

        UIEventListener.Get(Button_forceBreakUP.gameObject).onClick += (g) =>
        {
            var dlg = ListItems.SysMessageController.Popup(string.Format(config.textNotify_ForceBreakLove, config.numForceBreakCost, lover), ListItems.PopupMessage.MessageBoxStyle.Confirm);
            dlg.OnOk = (ListItems.MessageContext context) =>
            {
                ActivityControllers.CoupleManager.GetInstance().ForceBreakUp(Gameplay.LocalPlayer.GetInstance().LoverId());
            };
            Show(false);
        };

        UIEventListener.Get(Button_cancel.gameObject).onClick += (g) =>
        {
            Show(false);
        };
    }

    public void ShowDialog(string lover)
    {
        this.lover = lover;

        DoModal();
    }
}
