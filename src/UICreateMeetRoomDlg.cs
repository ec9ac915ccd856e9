/*
 * Dialog for creating a meet room. It lists the rooms in FriendCenterConfig.meetRooms, each shown
 * from its item template with its shop price and currency. On confirm it sends a room-create
 * request carrying the chosen template id. The list is built during OnPostInit and can be rebuilt
 * by calling LoadSceneList.
 */
using UnityEngine;
using Metadata;


public class UICreateMeetRoomDlg : MBDlgBase
{
	UIImageButton _buttonConfirm;
	UIImageButton _buttonCancel;
	UIListView _listviewScene;

	protected override void OnPostInit()
    {
		InitUIComponent();
		RegisterEvent();
	}
	
	void InitUIComponent()
	{
		_buttonConfirm = GetDlgItem<UIImageButton>("button_ok");
		_buttonCancel = GetDlgItem<UIImageButton>("button_cancel");
		_listviewScene = GetDlgItem<UIListView>("listDynamic_createRoom");
		_listviewScene.DefaultItemType = "item_sceneRoom";
        _listviewScene.SetPrefabType<UIWaitingRoomListItem>("item_sceneRoom");
	
		LoadSceneList();
    }

    public void LoadSceneList()
    {
		_listviewScene.RemoveAll();
		
		// Each id is used both as an item template id and to find the shop entry.
		int[] roomIds = Config.Item<FriendCenterConfig>().meetRooms;
		for (int i = 0; i != roomIds.Count(); ++i)
		{
			ListItems.RoomListItemData config = new ListItems.RoomListItemData();
        	IvtrItemTemplate goods = (Template.GetValue(roomIds[i]) as IvtrItemTemplate);
        	config.Index = goods.id;
        	// The icon loader is set here, so UIWaitingRoomListItem uses it instead of a scene
        	// preview.
        	config.Settings = new App.Layout.TextureLoader(goods.boy_icon_name);
        	config.RoomName = goods.name;
			ShopItem entry = Shop.FindItemInShop(config.Index);
			// Password and Description carry the price and the currency label, which the row shows
			// in Label1 and Label2.
			config.Password = entry.Price1.ToString();
			// The shop entry's MoneyType indexes the config's moneyType array.
			config.Description = Config.Item<FriendCenterConfig>().moneyType[(int)entry.MoneyType];
						
			_listviewScene.AddItem(config);
		}
    	if (_listviewScene.Length > 0)
    	{
    		// The first room is selected by default.
    		_listviewScene.CurrentSelectedItem = _listviewScene[0];
    	}
    }
    
    void RegisterEvent()
    {
		GetEventHandler("button_ok").onClick += onButtonConfirm;
        GetEventHandler("button_cancel").onClick += onButtonCancel;
    }
    
    void onButtonConfirm(UnityEngine.GameObject go)
    {
    	DanceGame.ListItemProxy[] items = _listviewScene.HighlightItems;
		if ( items.Length == 0 )
			return;
		int goodsid = (items[0].GetItemData() as ListItems.RoomListItemData).Index;
		// The room name is empty, and the dialog stays open after the request.
		DanceGame.RequestSender.SendRoomCreateWithItemAlt(string.Empty, (int)Game.Instance.HallType, goodsid);
    }
 
    void onButtonCancel(UnityEngine.GameObject go)
    {
    	Show(false);
    }
}
