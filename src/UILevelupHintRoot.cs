/*
 * Creates the level-up dialog from the layout named dialog_levelUp.
 */
using UnityEngine;

public class UILevelupHintRoot : MBRootBase {

    protected override void OnPreInit()
    {
        CreateDialog<UILevelupDlg>("dialog_levelUp");
    }
}
