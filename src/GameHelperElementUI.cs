/*
 * Shows one help element row: its description, and its name as the button caption. Clicking the
 * button passes the element to the dialog's Execute, which hands it to the helper controller.
 */
using UnityEngine;
using Metadata;
using DanceGame;
using ListItems;

class GameHelperElementUI : UIListItemBase
{
	UILabel _labelDesc;
	UILabel _labelOperName;

	void FindCtrl()
	{
		if (_labelDesc == null)
		{
			_labelDesc = transform.GetComponentNull<UILabel>("Label_bewrite ");
			_labelOperName = transform.GetComponentNull<UILabel>("button_connect/Label");
			UIEventListener.Get(_labelOperName.transform.parent.gameObject).onClick = OnConnect;
		}
	}
	
	void OnConnect(GameObject go)
	{
		// Reads the data from the proxy at click time, so the click acts on whatever element the
		// proxy holds then.
		if (Proxy.GetItemData() is GameHelperElementItem)
		{
			(Parent.Controller as UIGameHelperDlg).Execute(((GameHelperElementItem)(Proxy.GetItemData())).Element);
		}
	}
	
	public GameHelperElementUI()
	{
		
	}
	
	protected override void OnUpdateItem(ListItemData data)
	{
		FindCtrl();
		GameHelperElementItem uiData = data as GameHelperElementItem;
		if (uiData != null)
		{
			_labelDesc.text = uiData.Element.desc;
			_labelOperName.text = uiData.Element.name;
		}
	}
}
