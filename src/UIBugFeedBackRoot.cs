/*
 * Creates the bug feedback dialog and stores the root in the static Instance. LoadUI loads the
 * UIbugFeedback level in two steps. ShowUp asks DialogManager for the dialog type and opens it
 * modally in the callback once a root instance exists.
 */
using UnityEngine;
using System.Collections;
using App.Layout;
using DanceGame;

public class UIBugFeedBackRoot : MBRootBase
{
    public static UIBugFeedBackRoot Instance;
    MBDlgBase _dlg;
    
    protected override void OnPreInit()
    {
        _dlg = CreateDialog<UIBugFeedBackDlg>("dialog_bugfeedback").GetComponent<MBDlgBase>();
        Instance = this;
    }

    public static IEnumerator LoadUI()
    {        
        yield return Game.StartCoroutine(UiLoader.LoadLevelWithFlag("UIbugFeedback", false));
        yield return Game.StartCoroutine(UiLoader.LoadLevel("UIbugFeedback"));
    }
    
    public static void ShowUp()
    {
        DialogManager.Instance().GetUI(typeof(UIBugFeedBackDlg), (obj) =>
        {
            if (Instance != null)
            {
                Instance._dlg.DoModal();
            }            
        });
    }
}
