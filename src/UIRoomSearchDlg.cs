/*
 * A room-lookup dialog with two tabs. The filter tab picks a difficulty and game mode and hands
 * them to the waiting-hall controller. The search tab parses a typed room number and asks that
 * controller for the room. OnPostInit wires the buttons, registers the dialog with the controller
 * and makes itself the mode list's controller. Each later show pulls the current selections from
 * the controller and rebuilds the visible tab.
 */
using DanceGame;
using ListItems;
using Metadata;
using UnityEngine;

public class UIRoomSearchDlg : MBDlgBase
{
	/// <summary>
	/// -1 means no difficulty filter; values from 1 upward match the Checkbox_difficultyN toggles.
	/// </summary>
	public int FilterDifficulty = -1;
	private UIRoomSearchDlg.RoomTab _curTab = UIRoomSearchDlg.RoomTab.Search;
	private UICheckbox _checkFilter;
	private UICheckbox _checkSearch;
	public int FilterGameMode;
	private UIListView _listMode;
	private HallRoomPage _controller;

	protected override void OnPostInit()
	{
		this._checkFilter = base.GetDlgItem<UICheckbox>("Checkbox_filter");
		this._checkSearch = base.GetDlgItem<UICheckbox>("Checkbox_search");
		this.GetEventHandler("Checkbox_filter").onClick = new UIEventListener.ClickHandler(this.OnSwitchFilter);
		this.GetEventHandler("Checkbox_search").onClick = new UIEventListener.ClickHandler(this.OnSwitchSearch);
		this.GetEventHandler("ctrlgroup_filter/Button_cancel1").onClick = delegate(GameObject go)
		{
			this.Show(false);
		};
		this.GetEventHandler("ctrlgroup_filter/Button_filter").onClick = new UIEventListener.ClickHandler(this.OnClickFilter);
		this.GetEventHandler("ctrlgroup_search/Button_cancel2").onClick = delegate(GameObject go)
		{
			this.Show(false);
		};
		this.GetEventHandler("ctrlgroup_search/Button_search").onClick = new UIEventListener.ClickHandler(this.OnClickSearch);
		// Binds Checkbox_difficulty1, 2, 3 and so on until the first missing name, so a gap in the
		// numbering ends the scan.
		int num = 1;
		while (true)
		{
			GameObject dlgItem = this.GetDlgItem("ctrlgroup_filter/ctrlgroup_difficulty/Checkbox_difficulty" + num);
			if (dlgItem == null)
			{
				break;
			}
			// num is declared outside the loop and shared by every closure, so without this copy
			// each box would set the value num holds after the loop ends.
			int num2 = num;
			UIEventListener.Get(dlgItem).onClick = delegate(GameObject go)
			{
				this.FilterDifficulty = num2;
			};
			num++;
		}
		this.GetEventHandler("ctrlgroup_filter/ctrlgroup_difficulty/Checkbox_difficultyAll").onClick = delegate(GameObject go)
		{
			this.FilterDifficulty = -1;
		};
		this._listMode = base.GetDlgItem<UIListView>("ctrlgroup_filter/list_mode");
		this._listMode.SetPrefabType<UIRoomFilterModeItem>("item_mode");
		this._listMode.SetPrefabType<UIRoomFilterAll>("item_modeAll");
		this._listMode.DefaultItemType = "item_mode";
		this._controller = UIControllerManager.GetUIController<HallRoomPage>("UIWaitHallController");
		this._controller.SetRoomSearchDialog(this);
		this._listMode.Controller = this;
	}

	private void OnEnable()
	{
		// _controller is only assigned in OnPostInit, so an enable before setup must not touch it.
		if (this.IsReady)
		{
			// The game mode comes from the right selection and the difficulty from the left, the
			// same order SetSelectedRooms receives them in OnClickFilter.
			this.FilterGameMode = this._controller.RightSelectedRoom();
			this.FilterDifficulty = this._controller.LeftSelectedRoom();
			this.RefreshDisplay();
		}
	}

	private void OnClickFilter(GameObject go)
	{
		this._controller.SetSelectedRooms(this.FilterDifficulty, this.FilterGameMode);
		Debug.Log(string.Concat(new object[]
		{
			"filter room: mode:",
			this.FilterGameMode,
			", difficulty:",
			this.FilterDifficulty
		}));
		this.Show(false);
	}

	private void OnClickSearch(GameObject go)
	{
		string text = base.GetDlgItem<UIInput>("ctrlgroup_search/Input").text;
		int num = 0;
		// Non-numeric text, such as "abc" or an empty field, leaves the dialog open and sends no
		// request.
		if (!int.TryParse(text, out num))
		{
			return;
		}
		this._controller.RequestRoomByLogicId(num);
		this.Show(false);
	}

	private void OnSwitchFilter(GameObject go)
	{
		this._curTab = UIRoomSearchDlg.RoomTab.Filter;
		this.RefreshDisplay();
	}

	private void OnSwitchSearch(GameObject go)
	{
		this._curTab = UIRoomSearchDlg.RoomTab.Search;
		this.RefreshDisplay();
	}

	private void RefreshDisplay()
	{
		if (this._curTab == UIRoomSearchDlg.RoomTab.Filter)
		{
			this._checkFilter.isChecked = true;
			this._checkSearch.isChecked = false;
			GameObject dlgItem = base.GetDlgItem("ctrlgroup_filter");
			ExtendedGameObject.SetActiveDeeply(dlgItem, true);
			GameObject dlgItem2 = base.GetDlgItem("ctrlgroup_search");
			ExtendedGameObject.SetActiveDeeply(dlgItem2, false);
			// The list is rebuilt on every refresh. The All entry always comes first, then one
			// item per configured mode. With no config, only All appears.
			this._listMode.RemoveAll();
			ValidGameMode t = Config.Item<ValidGameMode>();
			this._listMode.AddItem(new ListItemData(), "item_modeAll");
			if (t != null && t.valid_mode_list != null)
			{
				for (int i = 0; i < t.valid_mode_list.Length; i++)
				{
					this._listMode.AddItem(new MusicModeData(t.valid_mode_list[i]));
				}
			}
			// Both -1 and 0 check the All box; a value of 3 checks Checkbox_difficulty3.
			if (this.FilterDifficulty == -1 || this.FilterDifficulty == 0)
			{
				base.GetDlgItem<UICheckbox>("ctrlgroup_filter/ctrlgroup_difficulty/Checkbox_difficultyAll").isChecked = true;
			}
			else
			{
				base.GetDlgItem<UICheckbox>("ctrlgroup_filter/ctrlgroup_difficulty/Checkbox_difficulty" + this.FilterDifficulty).isChecked = true;
			}
		}
		else
		{
			// Switching to search only swaps visibility, so any typed input is kept.
			this._checkSearch.isChecked = true;
			this._checkFilter.isChecked = false;
			GameObject dlgItem3 = base.GetDlgItem("ctrlgroup_filter");
			ExtendedGameObject.SetActiveDeeply(dlgItem3, false);
			GameObject dlgItem4 = base.GetDlgItem("ctrlgroup_search");
			ExtendedGameObject.SetActiveDeeply(dlgItem4, true);
		}
	}

	private enum RoomTab
	{
		Filter = 0,
		Search = 1
	}
}
