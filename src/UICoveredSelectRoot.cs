/*
 * Selection dialog for covers driven by SelectListController: ShowUp fills the list from the
 * controller's options, preselects the entry it names and sets the title, and OK passes the
 * selected index back. Every hide of the dialog, whether by OK, cancel or otherwise, calls the
 * controller's Name.
 */
using UnityEngine;

using ActivityControllers;

using LANRAREL;

public class UICoveredSelectRoot : MBRootBase
{
    private SelectListController _controller;

    private UIListView _list;
    private UILabel _title;

    private MBDlgBase _dlg;

    protected override void OnPreInit()
    {
        _dlg = CreateDialog<MBDlgBase>("dialog_selectCoverCommon").GetComponent<MBDlgBase>();
    }

    private void _OnClickButtonOk(GameObject go)
    {
        if (Game.Instance.NetworkState == NetworkState.Offline)
        {
            // While offline, indices 1 and 3 are refused with error message 1010 and the dialog
            // stays open.
            if (this.CurrentSelected == 1 ||
                this.CurrentSelected == 3)
            {
                ListItems.SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(1010), ListItems.PopupMessage.MessageBoxStyle.Default, true);
                return;
            }
        }

        _controller.Select(CurrentSelected);
        _dlg.Show(false);

    }
    protected override void OnPostInit()
    {
        _title = _dlg.GetDlgItem<UILabel>("Label_title");
        _list = _dlg.GetDlgItem<UIListView>("listDynamic_createRoom");
        _list.SetPrefabType<UICoverDataItem>("item_sceneRoom");
        _list.DefaultItemType = "item_sceneRoom";

        _dlg.EventDialogHide += delegate { _controller.Name(); };
        _dlg.GetEventHandler("button_ok").onClick += _OnClickButtonOk;
        _dlg.GetEventHandler("button_cancel").onClick += (go) => _dlg.Show(false);

        _controller = UIControllerManager.GetUIController<SelectListController>("UICoveredSelectController");
        _controller.SetView(this);
    }

    public void ShowUp()
    {
        _dlg.DoModal();
        _list.RemoveAll();
        foreach (var _cover in _controller.options)
        {
            _list.AddItem(_cover);
        }

        // StartRoutine's result is the index of the preselected entry.
        _list.SetSelectItemDelay(2, _list[_controller.StartRoutine()]);
        _title.text = _controller.Title ;
    }

    public int CurrentSelected
    {
        get
        {
            // With nothing selected the index reads 0, so OK then selects the first entry.
            if (_list.CurrentSelectedItem == null) return 0;
            return _list.CurrentSelectedItem.GetItemIndex();
        }
    }

}
