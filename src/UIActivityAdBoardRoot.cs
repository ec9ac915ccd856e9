/*
 * Hosts the activity ad board: it creates the catalog dialog before initialisation, then wires the
 * list and registers itself with the ad board controller, and shows the controller's entries on
 * demand.
 */
using UnityEngine;
using ActivityControllers;

public class UIActivityAdBoardRoot : MBRootBase
{
    MBDlgBase _dlg;
    UIListView _listAds;
    AdBoardController _controller;

    protected override void OnPreInit()
    {
        _dlg = CreateDialog<MBDlgBase>("dialog_activityCatalog").GetComponent<MBDlgBase>();
    }

    protected override void OnPostInit()
    {
        _listAds = _dlg.GetDlgItem<UIListView>("list_activity");
        _listAds.DefaultItemType = "item_activity";
        _listAds.SetPrefabType<UIActivityAdItem>("item_activity");
        _controller = UIControllerManager.GetUIController<AdBoardController>("UIActivityAdBoardController");
        _controller.SetBoardRoot(this);
    }

    public bool IsShow()
    {
        return _dlg.IsShow();
    }

    /// <summary>
    /// Showing opens the dialog modally and rebuilds the list from the controller's current entries
    /// each time; hiding leaves the old items in the list.
    /// </summary>
    public void ShowAds(bool bShow)
    {
        if (bShow)
            _dlg.DoModal();
        else _dlg.Show(false);
        if (bShow)
        {
            _listAds.RemoveAll();
            foreach (AdBoardController.AdBoardEntry entry in _controller.entries)
            {
                UnityEngine.Debug.Log("Add " + entry.title);
                _listAds.AddItem(entry);
            }
        }
    }
}
