using System.Collections.Generic;
using UnityEngine;
using DanceGame;
using ListItems;

/// <summary>
/// The waiting room's buff dialog: one row for each kind of buff the player holds, with its icon,
/// description and the remaining amount, as the waiting room controller gathers them.
/// </summary>
public class UIWaitingRoomBuffDlg : MBDlgBase
{
	UIListView _listBuff;
	WaitingRoomController _controller;

	protected override void OnPostInit()
	{
		_listBuff = GetDlgItem<UIListView>("list_buff");
		_listBuff.SetPrefabType<UIWaitingRoomBuffItem>("item_buff");
		_listBuff.DefaultItemType = "item_buff";
		GetEventHandler("Button_close").onClick = delegate(GameObject go) { Show(false); };
		_controller = UIControllerManager.GetUIController<WaitingRoomController>("UIWaitingRoomController");
		_controller.SetBuffDialog(this);
	}

	public void RefreshUI()
	{
		if (_listBuff == null)
			return;
		_listBuff.RemoveAll();
		List<TextStyle> buffs = _controller.StartRoutine();
		foreach (TextStyle buff in buffs)
		{
			if (buff != null)
				_listBuff.AddItem(new BuffRowData { Buff = buff });
		}
	}

	public class BuffRowData : ListItemData
	{
		public TextStyle Buff;
	}
}

/// <summary>
/// One buff row: FontSize of the style holds the remaining amount of that kind.
/// </summary>
public class UIWaitingRoomBuffItem : UIListItemBase
{
	UILabel _labelDesc, _labelRemain;
	UITexture _textureIcon;
	bool _firstUpdate = true;

	protected override void OnUpdateItem(ListItemData d)
	{
		if (_firstUpdate)
		{
			_labelDesc = transform.GetChildComponent<UILabel>("Label_desc");
			_labelRemain = transform.GetChildComponent<UILabel>("Label_remain");
			_textureIcon = transform.GetChildComponent<UITexture>("Texture_icon");
			_firstUpdate = false;
		}
		UIWaitingRoomBuffDlg.BuffRowData data = d as UIWaitingRoomBuffDlg.BuffRowData;
		if (data == null)
			return;
		if (_labelDesc != null)
		{
			_labelDesc.text = data.Buff.Text;
			_labelDesc.color = data.Buff.TextColor;
		}
		if (_labelRemain != null)
			_labelRemain.text = data.Buff.FontSize.ToString();
		if (_textureIcon != null && data.Buff.Style != null)
		{
			TextStyle shown = data.Buff;
			data.Buff.Style.ApplyWhenReady(_textureIcon, delegate() { return Proxy != null && (Proxy.GetItemData() as UIWaitingRoomBuffDlg.BuffRowData).Buff == shown; });
		}
	}
}
