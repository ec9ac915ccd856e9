/*
 * Shows a bonus number as right-aligned digit sprites in a dialog reached through the static
 * Instance, which is set in OnPreInit and cleared in OnDestroy. Show(int) fills the digits and
 * opens the dialog; Hide closes it.
 */
using UnityEngine;
using M = ActivityControllers.UIHelper;

public class UIPlayRoomBonus : MBDlgBase
{
    const string spriteName = "playRoom_sprite_numB";
    public UIPlayRoomBonus()
    {
    }

    GameObject subdialog_bonus;
    GameObject[] sprite_bonusnum;

    protected override void OnPreInit()
    {
        Instance = this;
    }

    protected override void OnPostInit()
    {
        subdialog_bonus = transform.Find("subdialog_bonus").gameObject;
        // Listed from the fifth sprite down to the first. SetDigitSprites aligns the value to the
        // right across these five slots.
        sprite_bonusnum = new GameObject[]{
            GetDlgItem("sprite_bonusnum5"),
            GetDlgItem("sprite_bonusnum4"),
            GetDlgItem("sprite_bonusnum3"),
            GetDlgItem("sprite_bonusnum2"),
            GetDlgItem("sprite_bonusnum1")
        };
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public void Show(int value)
    {
        M.SetDigitSprites(value, sprite_bonusnum, spriteName, M.AlignMode.AlignRight);
        NGUITools.SetActive(subdialog_bonus, true);

        base.Show(true);
    }

    public void Hide()
    {
        base.Show(false);
    }

    public static UIPlayRoomBonus Instance
    {
        get;
        private set;
    }
}
