/// <summary>
/// UI 创建场景Root
/// </summary>

using UnityEngine;
using Metadata;

public class UICreateDanceSceneRoot : MBRootBase 
{
	// 组建
    private ActivityControllers.DanceSceneController _controller;

    /// <summary>
    /// Scene-selection dialog created in OnPreInit; _InitDlgSceneList and Show check it for null.
    /// </summary>
    private MBDlgBase _dlgSceneList;
	// 刷新列表所用的数据
    private UIListView _listSceneList;
    private UIImageButton _buttonAccept;
    private UIImageButton _buttonClose;



	// 销毁
    //
    void OnDestroy()
	{
        // Clears the controller's view reference when the root is destroyed.
        _controller.SetView(null);
    }

    // 预处理
    protected override void OnPreInit()
    {
        // The controller and dialog are obtained here, so OnPostInit can wire them together.
        _controller = UIControllerManager.GetUIController<ActivityControllers.DanceSceneController>("UICreateDanceSceneController");
        _CreateUIDialog();
    }

    // 后处理
    protected override void OnPostInit()
    {
        _InitUIComponent();
        _RegisterEvent();

        UpdateUI();

        // Each time the dialog shows, every list item is asked to refresh its UI.
        _dlgSceneList.EventDialogShow = delegate(MBDlgBase dlg)
        {
            if (_listSceneList != null)
            {
                for( int i = 0; i < _listSceneList.Length; i++ )
                    _listSceneList[i].RefreshItemUI();
            }
        };
        _dlgSceneList.EventDialogHide = delegate(MBDlgBase dlg)
        {
            // Closing the dialog reports CloseDanceSceneSelect to the player-guide manager.
            Gameplay.PlayerGuideManager.Instance().TryTriggerEvent("CloseDanceSceneSelect");
        };

        // The view is registered only after the list and buttons are set up.
        _controller.SetView(this);
    }


    private void _CreateUIDialog()
    {
        _CreateDlgSceneList();
    }
    public bool IsShow()
    {
        return _dlgSceneList.IsShow();
    }


    private void _CreateDlgSceneList()
    {
        // If CreateDialog returns null, _dlgSceneList stays unset.
        GameObject go = this.CreateDialog<MBDlgBase>("dialog_createdancescene");
        if (go != null)
        {
            _dlgSceneList = go.GetComponent<MBDlgBase>();
        }
    }

    private void _InitUIComponent()
    {
        // 初始化场景选择dialog
        _InitDlgSceneList();
    }

    private void _InitDlgSceneList()
    {
        if (_dlgSceneList != null)
        {
            _listSceneList = _dlgSceneList.GetDlgItem<UIListView>("listDynamic_createRoom");
            if (_listSceneList != null)
            {
                _listSceneList.DefaultItemType = "item_sceneRoom";
                _listSceneList.SetPrefabType<UICreateDanceSceneItem>("item_sceneRoom");
                // Cleared before filling, so calling this again does not duplicate rows.
                _listSceneList.RemoveAll();

                // One row per play-room scene, holding only its index; each item loads its own
                // preview.
                for (int i = 0; i < Gameplay.RoomState.GetInstance().GetPlayRoomScenes().Length; i++)
                {
                    _listSceneList.AddItem(new ListItems.SceneItemData() { SceneIndex=i });
                }
            }

            _buttonAccept = _dlgSceneList.GetDlgItem<UIImageButton>("button_ok");
            _buttonClose = _dlgSceneList.GetDlgItem<UIImageButton>("button_cancel");
        }
    }

    private void _RegisterEvent()
    {
        if (_buttonAccept != null)
        {
            UIEventListener.Get(_buttonAccept.gameObject).onClick += OnClickAccept;
        }
        if (_buttonClose != null)
        {
            UIEventListener.Get(_buttonClose.gameObject).onClick += OnClickClose;
        }
    }

    private void OnClickAccept(GameObject go)
    {
        if (_listSceneList != null)
        {
            // Only the first highlighted item is used.
            DanceGame.ListItemProxy[] items = _listSceneList.HighlightItems;
            if ( items.Length > 0 )
            {
                // The row's SceneIndex goes to RoomState and the scene's id to SelectDance; for
                // example, row 2 stores 2 and sends GetPlayRoomScenes()[2].id.
                int item_id = (items[0].GetItemData() as ListItems.SceneItemData).SceneIndex;
                int school_id = Gameplay.RoomState.GetInstance().GetPlayRoomScenes()[item_id].id;

                Gameplay.RoomState.GetInstance().SetSceneIndexField(item_id);
                _controller.SelectDance(school_id);
            }
        }

        // Runs whether or not anything was selected.
        _controller.OnHideClicked(go);
    }

    private void OnClickClose(GameObject go)
    {
        _controller.OnCloseClicked(go);
    }

    public bool Show( bool isShow )
    {
        if (_dlgSceneList != null)
        {
            if (isShow)
            {
                // Shown modally, then the first row is selected by default.
                _dlgSceneList.DoModal();    
                // 默认选中第一个
                if (_listSceneList.Length > 0)
                {
                    _listSceneList.CurrentSelectedItem = _listSceneList[0];
                }
            }
            else
            {
                _dlgSceneList.Show(isShow);
            }
            // True means the dialog exists, not that its state changed.
            return true;
        }
        return false;
    }

    public void UpdateUI()
    {
    }
}
