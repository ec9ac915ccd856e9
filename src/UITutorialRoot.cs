/*
 * Hosts the tutorial dialogs (title, NPC welcome, NPC talk, skip, instruction and gestures) and
 * exposes show and hide methods for the two tutorial controllers, which bind to it in OnPostInit.
 * Input is routed back to those controllers: clicks on the welcome NPC advance the welcome through
 * StarTutorialController. Clicks on the talk NPC and its back button go to
 * TutorialGuideController.Name. _guideUse records whether the talk dialog was opened for the
 * guide, so hiding it calls IsReady only in that case.
 */
using System;
using UnityEngine;

public class UITutorialRoot : MBRootBase
{
    ListItems.StarTutorialController _controller;
    ListItems.TutorialGuideController _guideController;

    MBDlgBase _dlgTitle;
    MBDlgBase _dlgNPCWelcome;
    MBDlgBase _dlgArrows;
    MBDlgBase _dlgNPCTalk;
    MBDlgBase _dlgInstruction;
    MBDlgBase _dlgInterrupt;

    /// <summary>
    /// Set true by ShowNPCForGuide and false by ShowNPCWelcome, and read when the talk dialog
    /// hides.
    /// </summary>
    bool _guideUse;

    public delegate void CloseCallback();
    // On NPC Dialog Close
    public CloseCallback onNPCWelcomeClose;
    public CloseCallback onNPCTalkClose;

    #region MBRootBase implementation
    protected override void OnPreInit()
    {
        // The gestures dialog is not stored here; UIStarTutorialDlg binds itself to the controller
        // in its own OnPostInit.
        CreateDialog<UIStarTutorialDlg>("dialog_gestures");
        _dlgTitle = CreateDialog<MBDlgBase>("dialog_tutorialtitle").GetComponent<MBDlgBase>();
        _dlgNPCWelcome = CreateDialog<MBDlgBase>("dialog_tutorialNPC1").GetComponent<MBDlgBase>();
        _dlgNPCTalk = CreateDialog<MBDlgBase>("dialog_tutorialNPC").GetComponent<MBDlgBase>();
        _dlgInterrupt = CreateDialog<MBDlgBase>("dialog_skip").GetComponent<MBDlgBase>();
        _dlgNPCTalk.DlgModalType = MBDlgBase.ModalType.None;
        _dlgInstruction = CreateDialog<MBDlgBase>("dialog_instruction").GetComponent<MBDlgBase>();

        _dlgNPCTalk.WillActivePlayerGuide = false;
    }

    protected override void OnPostInit()
    {
        // Skip confirms the interrupt. The null check matters because _controller is
        // assigned only after this handler.
        _dlgInterrupt.GetEventHandler("Button_skip").onClick = (go) =>
        {
            if(_controller != null)
            {
                _controller.DoNextStep();
            }
        };
        _controller = UIControllerManager.GetUIController<ListItems.StarTutorialController>("UIStarTutorialController");

        _guideController = UIControllerManager.GetUIController<ListItems.TutorialGuideController>("UIPlayerGuideController");
        _controller.BindTutorialRoot(this);
        _guideController.BindTutorialRoot(this);
        // Runs whenever the welcome dialog hides, and raises onNPCWelcomeClose only if a handler
        // is set.
        _dlgNPCWelcome.EventDialogHide = (dlg) =>
            {
                if (onNPCWelcomeClose != null) onNPCWelcomeClose();
            };
        // The Find path must match the prefab hierarchy, otherwise Find returns null and reading
        // gameObject throws.
        UIEventListener.Get(_dlgNPCWelcome.transform.Find("subdialog_NPC/Sprite (common_sprite_a11)").gameObject).onClick = OnClickNPCWelcomeUI;


        // The back button is handled like a click on the talk NPC.
        _dlgNPCTalk.EventBackButton = (dlg, param) =>
            {
                OnClickNPCUI(null);
                return true;
            };
        UIEventListener.Get(_dlgNPCTalk.transform.Find("subdialog_NPC/Sprite (common_checkbox_a03_background)").gameObject).onClick = OnClickNPCUI;
        UIEventListener.Get(_dlgNPCTalk.transform.Find("subdialog_NPC/collider").gameObject).onClick = OnClickNPCUI;

        _dlgNPCTalk.EventDialogHide = dlg =>
        {
            if (_guideUse)
            {
                _guideController.IsReady();
            }
        };
    }

    void OnClickNPCWelcomeUI(GameObject go)
    {
        _controller.ShowNextWelcome();
    }

    void OnClickNPCUI(GameObject go)
    {
        _guideController.Name();
    }

    #endregion

    public void ShowTitle(bool show)
    {
        _dlgTitle.Show(show);
        _dlgInstruction.Show(show);
        _dlgInterrupt.Show(show);
        // Whatever show is, the instruction text is cleared and the content and pose hint are
        // hidden, so each change of the title starts with an empty instruction.
        ShowInstruction(string.Empty, false);
        ShowPoseHint(false);
    }

    public void ShowNPCWelcome(bool show, string text)
    {
        _dlgNPCWelcome.GetDlgItem<UILabel>("Label_instruction").text = text;
        _dlgNPCWelcome.Show(show);
        _guideUse = false;
    }

    public void ShowNPCTalk(bool show, string[] text)
    {
        
    }

    public void ShowNPCForGuide(bool show, string text, string sprite)
    {
        if (show)
        {
            _guideUse = true;
            _dlgNPCTalk.DoModal();
            _dlgNPCTalk.GetDlgItem<UILabel>("Label_instruction").text = text;
            // A null or empty sprite leaves the current sprite in place.
            if (!string.IsNullOrEmpty(sprite)) _dlgNPCTalk.GetDlgItem<UISprite>("Sprite (tutorial_sprite_b01)").spriteName = sprite;
        }
        else
        {
            _dlgNPCTalk.Show(false);
        }  
    }

    /// <summary>
    /// Splits at the first colon into a title and details. Example: "Step:Tap now" gives title
    /// "Step" and details "Tap now". A colon at index 0, or no colon, gives an empty title and the
    /// whole string as details, so ":Tap" keeps ":Tap". A null str throws on IndexOf.
    /// </summary>
    public void ShowInstruction(string str, bool show)
    {
        int breakIndex = str.IndexOf(":");
        string titleName = breakIndex > 0 ? str.Substring(0, str.IndexOf(":")) : string.Empty;
        string details = breakIndex > 0 ? str.Substring(str.IndexOf(":") + 1) : str;
        _dlgInstruction.GetDlgItem<UILabel>("ctrlgroup_instructionContent/Label_instructioTitle").text = titleName;
        MarqueeLabelEffect.MakeMarqueeLabel(_dlgInstruction.GetDlgItem<UILabel>("ctrlgroup_instructionContent/Label_instructionContent"), details, -70, 90);    
        _dlgInstruction.ShowItem("ctrlgroup_instructionContent", show);
    }

    public void ShowPoseHint(bool show)
    {
        _dlgInstruction.ShowItem("ctrlgroup_instructionGesture", show);
    }

    public void ShowOperationHint(bool show)
    {
        // Hiding is always allowed, but showing happens only in touch mode.
        if(DanceGame.GameModeRules.GetInstance().IsTouch() || !show)_dlgInstruction.ShowItem("ctrlgroup_instructionFourpieces", show);
    }
}
