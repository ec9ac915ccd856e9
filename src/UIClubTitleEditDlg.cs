/*
 * Editor for club title names, shown as one list row per title with its permission text. ShowUp
 * copies the given names into _titleNames by title, and _RefreshDisplay, run from OnShowDialog,
 * turns them into rows and switches the hint labels by IsReset. Rows edit their own data objects,
 * so confirm reads the names back from the list and raises onConfirmTitleEdit with the non-empty
 * ones keyed by title.
 */
using System.Collections.Generic;

using UnityEngine;

using Metadata;

using DanceGame;
using ActivityControllers;

public class UIClubTitleEditDlg : MBDlgBase
{
    private UIImageButton Button_cancel;

    private UIImageButton Button_confirm;

    private UILabel Label1;

    private UILabel Label2;

    private UILabel Label3;

    private UILabel Label_title;

    private UILabel Label_firstShow;

	private UILabel Label_payHint;

    private UIListView list_editPosition;

    private ClubController _controller;

    public bool IsReset = false;

    private string[] _titleNames;

    public event System.Action<Dictionary<ClubTitle, string>> onConfirmTitleEdit;

    public void ShowUp(Dictionary<ClubTitle, string> predefine)
    {
        // Slot i-1 holds title i; a missing title or a null dictionary gives an empty string, so
        // every row has a name.
        _titleNames = new string[System.Enum.GetValues(typeof(ClubTitle)).Length - 1];
        for (int i = 1; i <= _titleNames.Length; ++i)
        {
            if (predefine != null && predefine.ContainsKey((ClubTitle)i))
            {
                _titleNames[i - 1] = predefine[(ClubTitle)i];
            }
            else
            {
                _titleNames[i - 1] = string.Empty;
            }
        }

        DoModal();
    }

    protected override void OnPostInit()
    {
        Button_cancel = GetDlgItem<UIImageButton>("Button_cancel");
        Button_confirm = GetDlgItem<UIImageButton>("Button_confirm");
        Label1 = GetDlgItem<UILabel>("Label1");
        Label2 = GetDlgItem<UILabel>("Label2");
        Label3 = GetDlgItem<UILabel>("Label3");
        Label_payHint = GetDlgItem<UILabel>("Label_moneyTitle");
        Label_firstShow = GetDlgItem<UILabel>("Label_firstShow");
        Label_title = GetDlgItem<UILabel>("Label_title");
        list_editPosition = GetDlgItem<UIListView>("list_editPosition");
        list_editPosition.DefaultItemType = "item_position";
        list_editPosition.SetPrefabType<UIClubTitleEditListItem>("item_position");

        UIEventListener.Get(Button_confirm.gameObject).onClick = _OnClickConfirm;

        _controller = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
    }
    protected override void OnShowDialog()
    {
        _RefreshDisplay();
    }

    private void _RefreshDisplay()
    {
        list_editPosition.RemoveAll();
        for (int i = 0; i < _titleNames.Length; ++i)
        {
            list_editPosition.AddItem(new TitleEditItem() { Name = _titleNames[i], Authority = _controller.GetTitlePowerDesc((ClubTitle)(i + 1)) });
        }

        // The first-time hint shows when creating and the payment hint when editing; exactly one
        // of them is active.
        NGUITools.SetActive(Label_firstShow.gameObject, !IsReset);
        NGUITools.SetActive(Label_payHint.gameObject, IsReset);
    }

    private void _OnClickConfirm(GameObject go)
    {
        Dictionary<ClubTitle, string> ret = new Dictionary<ClubTitle, string>(); 
        for (int i = 0; i < list_editPosition.Length; ++ i )
        {
            // Names come from the row data, which UIClubTitleEditListItem updates on submit; row i
            // maps back to title i+1, and empty names are left out.
            if (!string.IsNullOrEmpty((list_editPosition[i].GetItemData() as TitleEditItem).Name))
            {
                ret.Add((ClubTitle)(i + 1), (list_editPosition[i].GetItemData() as TitleEditItem).Name);
            }
        }
        onConfirmTitleEdit(ret);
    }

    /// <summary>
    /// Row data; Name is written back by the row when its input is submitted.
    /// </summary>
    public class TitleEditItem : ListItemData
    {
        public string Name;
        public string Authority;
    }
}
