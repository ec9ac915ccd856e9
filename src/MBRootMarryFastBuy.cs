/*
 * Ring-picking dialog: a static ring list is filled from inventory items, shown in a dynamic list,
 * and the chosen ring's id goes to a one-shot callback. FillInRingContainer is static, so it can
 * fill the container before the root exists; OnPostInit then builds the list from it and opens the
 * dialog modally. OK passes the first highlighted ring's id to ImpProposing and clears it, while
 * cancel only hides the dialog. Instance points at the live root from OnPostInit until OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class MBRootMarryFastBuy : MBRootBase
{
    private GameObject _buttonClose;
    private UISprite _spriteTitle;
	public static SelectRingCallback ImpProposing;

    private UIListView PackageRingList;
    public static List<ListItems.RingItem> RingContainer = new List<ListItems.RingItem>();

    private MBDlgBase _targetDlg;

    protected override void OnPreInit()
    {
        _targetDlg = CreateDialog<MBDlgBase>("dialog_ringPackage").GetComponent<MBDlgBase>();
    }

    protected override void OnPostInit()
    {
        _FindGameObjects();

        _RegisterEvent();
        Instance = this;

        _targetDlg.DoModal();
        
    }

    private void _FindGameObjects()
    {
        GameObject _listRing = transform.Find("dialog_ringPackage/content/subdialog_ring/listDynamic_createRng").gameObject;
        PackageRingList = _listRing.GetComponent<UIDynamicListView>();
        PackageRingList.DefaultItemType = "item_sceneRing";
        PackageRingList.SetPrefabType<UIRingFastBuyListItem>("item_sceneRing");

        ReFreshRingListUI();
    }

    private void _RegisterEvent()
    {
        GameObject buttonOK = transform.Find("dialog_ringPackage/content/subdialog_button/button_ok").gameObject;
        UIEventListener.Get(buttonOK).onClick = this.OnSelectRingOK;

        GameObject buttonCancel = transform.Find("dialog_ringPackage/content/subdialog_button/button_cancel").gameObject;
        UIEventListener.Get(buttonCancel).onClick = this.OnSelectRingCancel;
    }
    private void OnSelectRingOK(GameObject go)
    {
        if (ImpProposing != null)
        {
            // Takes the first highlighted entry; its data is the RingItem that ReFreshRingListUI
            // added.
            int itemID = (PackageRingList.HighlightItems[0].GetItemData() as ListItems.RingItem).Id;
            ImpProposing(itemID);

            // Cleared after the call so one selection answers one request; the next caller must
            // set it again.
            ImpProposing = null;
            _targetDlg.Show(false);
        }
    }

    private void OnSelectRingCancel(GameObject go)
    {
        _targetDlg.Show(false);
    }

    private void OnDestroy()
    {
        Instance = null;  
    }

    public void ShowPanelMarryFastBuy()
    {
        
    }

    public void ShowPanelChooseLoveToken(Action<int> action)
    {
        
    }

    public void Close()
    {
        _targetDlg.Show(false);
    }

	static public void FillInRingContainer(IvtrItem[] list)
	{
        // Icons of the previous entries are released before the list is dropped, since each new
        // item gets a fresh loader.
        for (int i = 0; i != RingContainer.Count; ++i)
        {
            RingContainer[i].ReleaseIcon();
        }
        RingContainer.Clear();
		for( int iIndex = 0;iIndex != list.Count();++iIndex)
		{
			ListItems.RingItem itemData = new ListItems.RingItem();
			itemData.Id = list[iIndex].ID;
			itemData.Name = list[iIndex].Name;
			// The icon loader is built from the template's boy_icon_name.
			itemData.Icon = new App.Layout.TextureLoader(list[iIndex].BackupTemplate.boy_icon_name);
			RingContainer.Add(itemData);
		}
	}

    public void Show()
    {
        if (null != _targetDlg)
        {
            _targetDlg.DoModal();
        }
        ReFreshRingListUI();
    }

    public void ReFreshRingListUI()
    {
        // An empty container returns early, so the list keeps whatever it showed before.
        if (RingContainer == null ||
            RingContainer.Count == 0)
        {
            return;
        }
		PackageRingList.RemoveAll();
		for (int iIndex = 0; iIndex != RingContainer.Count;++iIndex)
		{
            PackageRingList.AddItem(RingContainer[iIndex]);
		}
    }

    private void _OnClick_Close(GameObject go)
    {
        Close();
    }
    public static IEnumerator LoadLevel()
    {
        // The two loads run one after the other, each awaited before the next starts.
        yield return Game.StartCoroutine(App.Layout.UiLoader.LoadLevelWithFlag("UIringPackage", false));
        yield return Game.StartCoroutine(App.Layout.UiLoader.LoadLevel("UIringPackage"));
    }

	public static MBRootMarryFastBuy Instance
    {
		get;
		private set;
    }

	public delegate void SelectRingCallback(int itemID);
}
