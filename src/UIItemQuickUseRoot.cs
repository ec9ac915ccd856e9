/*
 * Quick-use popup for the one inventory item given by the controller's StartRoutine. ShowDlg looks
 * the item up in a bag by its position, starts loading its picture and shows the dialog modally. A
 * queued async task waits until the picture is loaded, then fills in the name, count, expiry,
 * icon, expired markers and color frame. Tapping the item opens its context menu, and cancel calls
 * the controller's Name. The picture is freed when the dialog hides and on release.
 */
using UnityEngine;
using System;
using Metadata;
using DanceGame;
using ActivityControllers;
using App.Layout;

public class UIItemQuickUseRoot : MBRootBase {
	
	private UICheckbox check;
	private UILabel name;
	private UILabel number; 
	private GameObject goNumber; 
	private UILabel expire; 
	
	private UITexture texture; 
	private UILabel labelExpired;
	private UISprite spriteExpired;
	
	private PictureItem currentItem = null;
	UISprite spriteItemColor;
	
	private UIImageButton _buttonClose;
	private UILabel _LabelUse;
	
	private ItemDisplay Displayer;
	AsyncTask showAfterLoad;
	
	private MBDlgBase _dlgQuickUse;
	private ActivityControllers.ItemQuickUseController _controller;
    /// <summary>
    /// The dialog is created before OnPostInit looks up its controls.
    /// </summary>
    protected override void OnPreInit()
	{
		_dlgQuickUse = CreateDialog<MBDlgBase>("dialog_quickUse").GetComponent<MBDlgBase>();
		_controller = UIControllerManager.GetUIController<ActivityControllers.ItemQuickUseController>("UIItemQuickUseController");
	}
	
	protected override void OnPostInit()
	{	
		if(_dlgQuickUse != null)
		{
			check = _dlgQuickUse.GetDlgItem<UICheckbox>("Check_middle");
			// Every item control sits under the Check_middle checkbox. Without that checkbox,
			// those fields stay unset.
			if(check)
			{
				name = check.gameObject.transform.Find("Label_nameTag").GetComponent<UILabel>();
				expire = check.gameObject.transform.Find("Label_price").GetComponent<UILabel>();
				texture = check.gameObject.transform.Find("Texture_itemIcon").GetComponent<UITexture>();
				labelExpired = check.gameObject.transform.Find("Label_expiredMid").GetComponent<UILabel>();
				spriteExpired = check.gameObject.transform.Find("Sprite_expiredMid").GetComponent<UISprite>();
				
				number = check.gameObject.transform.Find("ctrlgroup_itemNumber/Label_itemNumber").GetComponent<UILabel>();
				goNumber = check.gameObject.transform.Find("ctrlgroup_itemNumber").gameObject;
				spriteItemColor = check.gameObject.transform.Find("Sprite_itemColor").GetComponent<UISprite>();
			}
			
			_buttonClose = _dlgQuickUse.GetDlgItem<UIImageButton>("Button_cancel");
			_LabelUse = _dlgQuickUse.GetDlgItem<UILabel>("Label_use");
			
			_dlgQuickUse.GetEventHandler("Button_cancel").onClick = onShowNextItem;
			_dlgQuickUse.GetEventHandler("Check_middle").onClick = onUseItem;
		}
		
		_controller.SetRoot(this);
	}
	
	void onShowNextItem(GameObject go) 
	{      
		_controller.Name();
	}
	
	void onUseItem(GameObject go)
	{
		// The controller's item supplies the bag position. The entry currently at that position is
		// the one shown and acted on.
		IvtrItem item = _controller.StartRoutine();
		if (item != null)
		{
			IvtrItem find = null;
			// An isBabyItem of 1 reads from ServerInventory's bag; any other value reads from
			// GameSingleton's bag.
			if (item.isBabyItem == 1)
			{
				find = ServerInventory.GetZeroTypeBagItems().GetItemAt(item.PosInInventory);
			}
			else
			{
				find = GameSingleton.GetZeroTypeBagItems().GetItemAt(item.PosInInventory);
			}
			if (find != null)
			{
				// For weapons and adornments, this closes the UI controllers and the zone dialogs
				// other than this one, then opens the item bag before the context menu appears.
				// For a baby item, PendingBagOpen is set to 1 before SetBagShown.
				if (find.Type == ItemType.IT_WEAPON || find.Type == ItemType.IT_ADORMENT)
				{
					UIHelper.CloseUIControllers();
					
					DialogManager.Instance().CloseZoneDialogsExcept(DialogManager.Instance().MaxZoneIndex, _dlgQuickUse);

					var controllerEx = UIControllerManager.GetUIController<ItemBagController>("UIItemBagController");
                    if (controllerEx != null)
                    {
                        if (item.isBabyItem == 1)
                        {
                            ItemBagController.PendingBagOpen = 1;
                        }
                        controllerEx.SetBagShown(true);
                    }
				}
				
				ItemContextMenuController controller = UIControllerManager.GetUIController<ItemContextMenuController>("UIItemBagContextMenuController");
				controller.Show(find);
				
				UpdateItemUI(find);
			}
			
            // The popup hides whenever the controller returned an item, even if the bag slot was
            // empty.
            _dlgQuickUse.Show(false);
		}
	}
	
	// 更新Dlg
	private void UpdateItemUI(IvtrItem item)
	{
		if(item != null)
		{
			check.Reset();
			name.text = item.Name;
			// The count is shown only for stackable templates with a pile limit above 1. With a
			// limit of 99 and 5 held, it shows "5".
			if (item.BackupTemplate.pilelimit > 1)
			{
				goNumber.SetActiveDeeply(true);
				number.text = item.Count.ToString();
			}
			else
			{
				goNumber.SetActiveDeeply(false);
			}
			
			if(item.Active)
				check.isChecked = true;
			else
				check.Reset();
			
			bool outofdate = false;
			ItemBagConfig itemBagConfig = Config.Item<ItemBagConfig>();
			// FormatCountdown receives the configured unit strings and sets outofdate by ref. The
			// expired markers below follow item.OutOfDate instead.
			expire.text = TimeFormatter.FormatCountdown(item.ExpireDate, Game.Instance.CurrentTimeServer, itemBagConfig.forever, itemBagConfig.day,
						itemBagConfig.hour, itemBagConfig.minute, itemBagConfig.second, itemBagConfig.outofdate, ref outofdate);
			
			var item3d = Displayer as PictureItem;
			// While the picture is missing or still loading, the texture is made fully
			// transparent. Once loading is done, the picture is rendered into it.
			if (item3d == null || !item3d.IsDone)
			{
				texture.alpha = 0f;
			}
			else
			{
				item3d.Render(texture.gameObject);
			}
			
			labelExpired.gameObject.SetActiveDeeply(item.OutOfDate);
			spriteExpired.gameObject.SetActiveDeeply(item.OutOfDate);
			
			// Maps the item's name color to the sprite name for the color frame.
			string spriteName = Shop.mapFromColor2Sprite[item.NameColor];
			spriteItemColor.spriteName = spriteName;
		}
	}
	
	// 显示Dlg
	public void ShowDlg(bool bShow)
	{
		// The popup opens only when bShow is true, the controller has an item and that bag slot
		// holds one. If bShow is false or there is no item, the icon is unloaded and the popup
		// hidden. If there is an item but the slot is empty, nothing changes.
		if (_dlgQuickUse != null)
		{
			IvtrItem item = _controller.StartRoutine();
			if (item != null && bShow)
			{
				IvtrItem find = null;
				if (item.isBabyItem == 1)
				{
					find = ServerInventory.GetZeroTypeBagItems().GetItemAt(item.PosInInventory);
				}
				else
				{
					find = GameSingleton.GetZeroTypeBagItems().GetItemAt(item.PosInInventory);
				}
				if (find != null)
				{
					LoadIcon(find);
					
	                _dlgQuickUse.DlgModalType = MBDlgBase.ModalType.Black;	
	                _dlgQuickUse.DoModal();
				}
			}
			else
			{
	            UnloadIcon();
	            _dlgQuickUse.Show(false);
			}
		}
	}
	
	public bool IsShow()
	{
		return _dlgQuickUse.IsShow();
	}
	
	/// <summary>
	/// Keeps the current picture if it has the same item id; otherwise it destroys it and creates a
	/// new one, starting a download when needed. A null item clears the picture. Any pending show
	/// task is cancelled before a new one is queued, so only the latest item is shown once
	/// IsIconLoaded holds.
	/// </summary>
	public void LoadIcon(IvtrItem item)
	{
		if (item != null)
		{
			if (Displayer != null && Displayer.ID != item.ID)
			{
				Displayer.DestroyObject();
				Displayer = null;
			}
	
			if (Displayer == null)
			{
				Displayer = new PictureItem(item.ID);
			}
			
			if (!Displayer.IsDone)
			{
				Displayer.StartDownload();
			}
		}
		else
		{
			if (Displayer != null)
			{
				Displayer.DestroyObject();
			}
			Displayer = null;
		}
		
		AsyncTask.Cancel(showAfterLoad);
		showAfterLoad = null;
		showAfterLoad = AsyncTask.Enqueue(showAfterLoad,this, IsIconLoaded, delegate
		{
			UpdateItemUI(item);
			return true;
		});
	}
	
	public void UnloadIcon()
	{
		if (Displayer != null)
		{
			Displayer.DestroyObject();
			Displayer = null;
		}
		AsyncTask.Cancel(showAfterLoad);
		showAfterLoad = null;
	}
	
	/// <summary>
	/// Reports loaded when there is no picture or its download is done. A null item's task
	/// therefore passes at once, and UpdateItemUI then does nothing.
	/// </summary>
	private static bool IsIconLoaded(System.Object context)
	{
		bool loaded = true;
		if ((context as UIItemQuickUseRoot).Displayer != null && !(context as UIItemQuickUseRoot).Displayer.IsDone)
			loaded = false;
		
		return loaded;
	}

	
	/// <summary>
	/// Frees the picture and cancels any pending show task.
	/// </summary>
	protected override void OnRelease()
	{
		UnloadIcon();
	}
}
