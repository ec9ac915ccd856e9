/*
 * Drives the item bag dialog. It opens the dialog once the player is free, points the global
 * Game.Instance.Inventory at one of two bag inventories (GameSingleton's or ServerInventory's),
 * and fills a list view with the current category's items, three per row, as ItemPictureSlots.
 * Rows store inventory positions rather than items, so every lookup resolves through whichever
 * inventory is active at that moment. Static ItemInventory events keep the rows in step by
 * redrawing, inserting or removing single slots and shifting the rest across rows.
 * SetItemBagDialog, InitItemListView and InitCategoryListView must run before the dialog opens,
 * because the open, rebuild and event paths dereference the dialog, list and category they store.
 */
using LANRAREL;
using System;
using System.Collections;
using System.Collections.Generic;
using App.Layout;
using DanceGame;
using Gameplay;
using ListItems;
using UnityEngine;

namespace ActivityControllers
{
	public partial class ItemBagController : ControllerBase
	{
	    /// <summary>
	    /// Displays for the bag's role; RefreshItemDisplays replaces it with the list it is handed,
	    /// and ResetItemLists empties it.
	    /// </summary>
	    public List<ItemDisplay> ItemDisplays;
	    /// <summary>
	    /// Hidden locations kept alongside ItemDisplays, with the same replace-or-empty handling.
	    /// </summary>
	    public List<int> InactiveLocations;

	    /// <summary>
	    /// Highlighted row of the category list; SelectCategory compares against it and
	    /// un-highlights it, so InitCategoryListView must set it first.
	    /// </summary>
	    private ListItemProxy m_CurCategory;
	    /// <summary>
	    /// Filter of the highlighted category; item events and list rebuilds read it, and it stays
	    /// null until InitCategoryListView picks the first entry.
	    /// </summary>
	    private ItemSubCategory m_CurCategoryData;
	    /// <summary>
	    /// Shared category table built once by the static constructor; one category row is created
	    /// per entry.
	    /// </summary>
	    private static ItemSubCategory[] msCategories;
	    /// <summary>
	    /// Dialog stored by SetItemBagDialog; OnOpenItemBag shows this reference rather than the
	    /// component passed to its callback.
	    /// </summary>
	    private UIDlgItemBag m_ItemBagDlg;
	    private UIItemBagRoot m_ItemBagRoot;
	    private UIListView m_ItemsListView;
	    private UIListView m_CategoriesListView;
	    /// <summary>
	    /// Presenter returned by DemoBabyManager.BuildDefaultDemo, exposed through CurrentRole.
	    /// </summary>
	    private CharacterPresenter m_CurModuleObject;
	    /// <summary>
	    /// Presenter from DemoBabyManager.BuildBabyScene, exposed through BabyRole and shifted by
	    /// m_OffsetPos.
	    /// </summary>
	    private CharacterPresenter m_IdlingChildModuleObj;
	    /// <summary>
	    /// One-shot request: when OnOpenItemBag finds it equal to 1, it resets it to 0 and starts
	    /// the bag-type switch coroutine.
	    /// </summary>
	    public static int PendingBagOpen;

	    /// <summary>
	    /// Shift applied to the baby presenter's position. Subtracting it moves X by -10000, and
	    /// adding it back restores the original point.
	    /// </summary>
	    private Vector3 m_OffsetPos = new Vector3(10000, 0, 0);


	    /// <summary>
	    /// Hooks the three static ItemInventory slot events and subscribes RefreshMoney to cash
	    /// changes. It also registers five helper controllers under the string keys that later
	    /// calls use to fetch them through UIControllerManager.GetUIController.
	    /// </summary>
	    public ItemBagController()
	        : base("UIItemBagController")
	    {
	        ItemInventory.OnSlotAdded += new ItemInventory.SlotChangedHandler(this.OnStackCompleted);
	        ItemInventory.OnCountChanged += new ItemInventory.SlotChangedHandler(this.OnItemPicked);
	        ItemInventory.OnSlotRemoved += new ItemInventory.SlotChangedHandler(this.OnStackSplitOrSellDone);
	        CommandDispatcher.Instance.SubscribeCashChanged(new CommandDispatcher.VoidCallback(this.RefreshMoney));
	        UIControllerManager.AddUIController(new ItemContextMenuController("UIItemBagContextMenuController"));
	        UIControllerManager.AddUIController(new ItemUseController("UIItemUseController"));
	        UIControllerManager.AddUIController(new GiftBagController("UIGiftbagController"));
	        UIControllerManager.AddUIController(new ItemSelector("UIItemSelectController"));
	        UIControllerManager.AddUIController(new ItemQuickUseController("UIItemQuickUseController"));
	    }

	    /// <summary>
	    /// Builds the category table once per type, and entry order gives the row order in the
	    /// category list. The SubCategory values run 0, 1, 2, 3, 4, 5, 7, 6. The first entry leaves
	    /// SubCategory at 0, which MatchesItem treats as matching any subcategory. Every entry
	    /// leaves SortRule at its default value and DisplayName null.
	    /// </summary>
	    static ItemBagController()
	    {
	        ItemBagController.msCategories = new ItemBagController.ItemSubCategory[]
	        {
	            new ItemBagController.ItemSubCategory
	            {
	                Category0 = 255,
	                CheckmarkSprite = "common_checkbox_a02_checkmark_adorn08",
	                BackgroundSprite = "common_checkbox_a02_background_adorn08"
	            },
	            new ItemBagController.ItemSubCategory
	            {
	                SubCategory = 1,
	                Category0 = 255,
	                CheckmarkSprite = "common_checkbox_a02_checkmark_adorn03",
	                BackgroundSprite = "common_checkbox_a02_background_adorn03"
	            },
	            new ItemBagController.ItemSubCategory
	            {
	                SubCategory = 2,
	                Category0 = 255,
	                CheckmarkSprite = "common_checkbox_a02_checkmark_adorn01",
	                BackgroundSprite = "common_checkbox_a02_background_adorn01"
	            },
	            new ItemBagController.ItemSubCategory
	            {
	                SubCategory = 3,
	                Category0 = 255,
	                CheckmarkSprite = "common_checkbox_a02_checkmark_adorn02",
	                BackgroundSprite = "common_checkbox_a02_background_adorn02"
	            },
	            new ItemBagController.ItemSubCategory
	            {
	                SubCategory = 4,
	                Category0 = 255,
	                CheckmarkSprite = "common_checkbox_a02_checkmark_adorn05",
	                BackgroundSprite = "common_checkbox_a02_background_adorn05"
	            },
	            new ItemBagController.ItemSubCategory
	            {
	                SubCategory = 5,
	                Category0 = 255,
	                CheckmarkSprite = "common_checkbox_a02_checkmark_adorn04",
	                BackgroundSprite = "common_checkbox_a02_background_adorn04"
	            },
	            new ItemBagController.ItemSubCategory
	            {
	                SubCategory = 7,
	                Category0 = 255,
	                CheckmarkSprite = "common_checkbox_a02_checkmark_adorn07",
	                BackgroundSprite = "common_checkbox_a02_background_adorn07"
	            },
	            new ItemBagController.ItemSubCategory
	            {
	                SubCategory = 6,
	                Category0 = 255,
	                CheckmarkSprite = "common_checkbox_a02_checkmark_adorn06",
	                BackgroundSprite = "common_checkbox_a02_background_adorn06"
	            }
	        };
	    }

	    /// <summary>
	    /// Opens or hides the bag through SetBagShownMode with position 0.
	    /// </summary>
	    public void SetBagShown(bool bOpen)
	    {
	        this.SetBagShownMode(bOpen, 0);
	    }

	    /// <summary>
	    /// Opening does not show the dialog directly. When the main player is busy and following,
	    /// it shows a hint and stops. When busy otherwise, it asks for confirmation, and the OK
	    /// handler re-enables control and then opens. When not busy, it requests the dialog at
	    /// once. Closing only hides an existing dialog and leaves inventory, roles and camera as
	    /// they are, unlike CloseItemBag.
	    /// </summary>
	    public void SetBagShownMode(bool bOpen, int pos)
	    {
	        if (bOpen)
	        {
	            if (LocalPlayer.GetInstance().IsMainPlayerBusy())
	            {
	                if (LocalPlayer.GetInstance().IsFollowing())
	                {
	                    SysMessageController.Popup(Metadata.Config.Item<Metadata.NonDanceActionMsgConfig>().in_interactive_instant_action_hint, PopupMessage.MessageBoxStyle.Default);
	                    return;
	                }
	                PopupMessage message = SysMessageController.Popup(Metadata.Config.Item<Metadata.ItemBagConfig>().stop_action_first, PopupMessage.MessageBoxStyle.Confirm);
	                message.OnOk = new PopupMessage.MessageCallback(this.OnStopActionConfirmed);
	                return;
	            }
	            this.OpenItemBagEnsure();
	        }
	        else if (this.m_ItemBagDlg != null)
	        {
	            this.m_ItemBagDlg.Show(false);
	        }
	    }
	    
	    /// <summary>
	    /// Asks DialogManager for the UIDlgItemBag component; the rest of opening happens in
	    /// OnOpenItemBag when the component arrives.
	    /// </summary>
	    void OpenItemBagEnsure()
	    {
	        DialogManager.Instance().GetUI(typeof(UIDlgItemBag), new Action<UnityEngine.Component>(this.OnOpenItemBag));
	    }

	    /// <summary>
	    /// Frame-spread version of OnSwitchToChild, run after opening. With no RigLink, or a
	    /// BabyType below 3 (for example 2), it puts the GameSingleton bag back, shows the hint and
	    /// ends. Otherwise it switches to the ServerInventory bag and redraws. It then yields each
	    /// frame until the current role, its character, its loaded items and its model transform
	    /// all exist. After that it waits until DemoBabyManager.IsDemoLocked, which OnOpenItemBag
	    /// sets, is cleared, and only then moves the current role out of view.
	    /// </summary>
	    private IEnumerator _CoSwithItemBagType()
	    {
	        Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~_CoSwithItemBagType");
	        if (LocalPlayer.GetInstance().RigLink() == null || (int)LocalPlayer.GetInstance().RigLink().BabyType() < 3)
	        {
	            Game.Instance.Inventory = GameSingleton.GetZeroTypeBagItems();
	            SysMessageController.Popup(BabyManager.BabyConfig2.cannot_open_babyShop_hint, PopupMessage.MessageBoxStyle.Default, true);
	            yield break;
	        }
	        Game.Instance.Inventory = ServerInventory.GetZeroTypeBagItems();
	        this.PrepareChildPresenter();
	        this.ClearItemList();
	        this.m_ItemBagDlg.ChangeBagType(true);
	        while (this.CurrentRole() == null || this.CurrentRole().Character() == null
	            || !this.CurrentRole().Character().AreItemsReady() || null == this.CurrentRole().ModelTransform())
	            yield return null;

	        while (DemoBabyManager.IsDemoLocked)
	        {
	            Debug.Log("wait to unLock DemoPlayer");
	            yield return null;
	        }
	        this.CurrentRole().MoveOutOfView();
	    }

	    /// <summary>
	    /// Same test as IsBagDialogShown: a dialog is stored and currently shown.
	    /// </summary>
	    public bool IsReady()
	    {
	        return this.m_ItemBagDlg != null && this.m_ItemBagDlg.IsShow();
	    }

	    /// <summary>
	    /// Tears down the bag's scene state. The role references are dropped without being
	    /// destroyed here. The look-at component on the object named FixedCamera is removed if
	    /// present, and the GameSingleton bag becomes active again. A demo player is placed at the
	    /// local player's current position and rotation only when ShopController.openPhase is 0.
	    /// SendRoomOperate(false) pairs with the true sent by OnOpenItemBag. The dialog itself is
	    /// not hidden here.
	    /// </summary>
	    public void CloseItemBag()
	    {
	        FocusHelper.ForceSetFocusType(FocusHelper.FocusType2.Default);
	        this.SetBabyRole(null);
	        this.SetCurrentRole(null);

	        Vector3 pos = LocalPlayer.GetInstance().GetPosition();
	        Quaternion dir = ((SceneNode)LocalPlayer.GetInstance()).GetRotation();

	        GameObject fixedCamera = GameObject.Find("FixedCamera");
	        if (null != fixedCamera){
	            Debug.Log("Destroy");
	            MBCameraLookAtPlayerPart mbComponent = fixedCamera.GetComponent<MBCameraLookAtPlayerPart>();
	            if (null != mbComponent){
	                UnityEngine.Object.Destroy(mbComponent);
	                Debug.Log("Destroy1");
	            }
	        }

	        Game.Instance.Inventory = GameSingleton.GetZeroTypeBagItems();
	        if (ShopController.openPhase == 0){
	            DemoBabyManager.EnterDemoPlayer(pos, dir);
	        }

	        // Dereferences m_ItemsListView, so InitItemListView must have run before closing.
	        m_ItemsListView.ForeUnloadAllItem();
	        ShopController.SendRoomOperate(false);
	        PlayerGuideManager.Instance().TryTriggerEvent("CloseItemBag");
	    }

	    /// <summary>
	    /// Leaves the demo baby and empties both display lists, creating them when null so later
	    /// readers get non-null lists.
	    /// </summary>
	    public void ResetItemLists()
	    {
	        DemoBabyManager.ExitDemoBaby();
	        if (this.ItemDisplays == null)
	        {
	            this.ItemDisplays = new List<ItemDisplay>();
	        }
	        this.ItemDisplays.Clear();
	        if (this.InactiveLocations == null)
	        {
	            this.InactiveLocations = new List<int>();
	        }
	        this.InactiveLocations.Clear();
	    }

	    /// <summary>
	    /// Supplies no creation coroutine.
	    /// </summary>
	    public override IEnumerator CreateRoutine()
	    {
	        return null;
	    }

	    /// <summary>
	    /// Despite the name, it ends by rebuilding: after disposing each row's data and removing
	    /// the rows, NotifyCategories refills the list from the current category. It does nothing
	    /// while the list is unset or the dialog hidden. Once the list is set, it dereferences
	    /// m_ItemBagDlg.
	    /// </summary>
	    public void ClearItemList()
	    {
	        if (this.m_ItemsListView != null && this.m_ItemBagDlg.IsShow())
	        {
	            foreach (ListItemProxy uilistViewItem in this.m_ItemsListView)
	            {
	                uilistViewItem.GetItemData().Dispose();
	            }
	            this.m_ItemsListView.RemoveAll();
	            this.NotifyCategories();
	        }
	    }

	    /// <summary>
	    /// Pushes the three balances read from LocalPlayer into the dialog. It also serves as the
	    /// cash-changed callback, so it does nothing before a dialog is stored.
	    /// </summary>
	    public void RefreshMoney()
	    {
	        if (this.m_ItemBagDlg != null)
	        {
	            this.m_ItemBagDlg.RefreshMoney(LocalPlayer.GetInstance().RMoney(), LocalPlayer.GetInstance().BindingMoney(), LocalPlayer.GetInstance().GameCoinAmount());
	        }
	    }

	    public bool IsBagDialogShown()
	    {
	        return this.m_ItemBagDlg != null && this.m_ItemBagDlg.IsShow();
	    }
        
	    /// <summary>
	    /// Removes the three inventory handlers added by the constructor. The fresh delegates
	    /// compare equal to the originals because they share the target and method.
	    /// </summary>
	    public override void Unsubscribe()
	    {
	        ItemInventory.OnSlotAdded -= new ItemInventory.SlotChangedHandler(this.OnStackCompleted);
	        ItemInventory.OnCountChanged -= new ItemInventory.SlotChangedHandler(this.OnItemPicked);
	        ItemInventory.OnSlotRemoved -= new ItemInventory.SlotChangedHandler(this.OnStackSplitOrSellDone);
	    }

	    /// <summary>
	    /// Filters the active inventory and packs the hits into rows of three, each slot holding
	    /// the item's inventory position. Seven hits give rows starting at 0, 3 and 6; the last row
	    /// fills slot 0 only and leaves slots 1 and 2 as the new ItemPictureSlots had them. No hits
	    /// give an empty array.
	    /// </summary>
	    public static ItemPictureSlots[] BuildItemPages(int category0, int category1, ItemSortRule rule)
	    {
	        IvtrItem[] ivtrItemsByCategory = Game.Instance.Inventory.FilterItems(category0, category1, rule);
	        // The last argument labels the log "Adult" when the GameSingleton bag is active and
	        // "Baby" otherwise.
	        DebugLog.Info("ItemBag Owner{4}, GetItems {3}, category0 {0}, category1 {1}, rule {2}",
	            new object[]
	            {
	                category0,
	                category1,
	                rule,
	                ivtrItemsByCategory.Length,
	                Game.Instance.Inventory == GameSingleton.GetZeroTypeBagItems() ? "Adult" : "Baby"
	            });
	        List<ItemPictureSlots> list = new List<ItemPictureSlots>();
	        for (int i = 0; i < ivtrItemsByCategory.Length; i += 3)
	        {
	            ItemPictureSlots itemBagListItem = new ItemPictureSlots();
	            for (int j = 0; j < 3; j++)
	            {
	                if (ivtrItemsByCategory.Length > i + j)
	                {
	                    itemBagListItem.slots[j] = new ItemSlot
	                    {
	                        slotIndex = ivtrItemsByCategory[i + j].PosInInventory
	                    };
	                }
	                else
	                {
	                    break;
	                }
	            }
	            list.Add(itemBagListItem);
	        }
	        return list.ToArray();
	    }

	    public void SetItemBagDialog(UIDlgItemBag dlg)
	    {
	        this.m_ItemBagDlg = dlg;
	    }

	    /// <summary>
	    /// Ready mirrors whether a root is stored: true for a non-null root, false for null.
	    /// </summary>
	    public void SetItemBagRoot(UIItemBagRoot item)
	    {
	        m_ItemBagRoot = item;
	        if (m_ItemBagRoot == null)
	        {
	            Ready = false;
	        }
	        else
	        {
	            Ready = true;
	        }
	    }

	    /// <summary>
	    /// Binds the list to ItemBagListItemUI prefabs and empties it. It then registers the list
	    /// under the key ItemBag with MatchesListItem and FindItemSlotObject, so guide steps can
	    /// match rows and locate slot icons.
	    /// </summary>
	    public void InitItemListView(UIListView list)
	    {
	        this.m_ItemsListView = list;
	        this.m_ItemsListView.SetPrefabType<ItemBagListItemUI>("item_itemInfo");
	        this.m_ItemsListView.DefaultItemType = "item_itemInfo";
	        this.m_ItemsListView.Controller = this;
	        list.RemoveAll();
	        ListItemBindingRegistry.Instance().RegisterBinding("ItemBag", list, new ListItemBindingRegistry.ItemMatchPredicate(ItemBagController.MatchesListItem),
				new ListItemBindingRegistry.ItemChildLocator(ItemBagController.FindItemSlotObject), null);
	    }

	    /// <summary>
	    /// Adds one row per msCategories entry in table order. The first row is highlighted and
	    /// becomes the current category, so the item filter is set from here on. Calling again
	    /// re-highlights row 0 and resets the current category.
	    /// </summary>
	    public void InitCategoryListView(UIListView list)
	    {
	        this.m_CategoriesListView = list;
	        this.m_CategoriesListView.SetPrefabType<InventoryCategoryListItemUI>("item_category");
	        this.m_CategoriesListView.DefaultItemType = "item_category";
	        this.m_CategoriesListView.Controller = this;
	        list.RemoveAll();
	        for (int i = 0; i < ItemBagController.msCategories.Length; i++)
	        {
	            this.m_CategoriesListView.AddItem(new InventoryCategoryItemData
	            {
	                Category = ItemBagController.msCategories[i]
	            });
	            // Row i is the one just added, because the list was emptied before the loop.
	            ListItemProxy uilistViewItem = this.m_CategoriesListView[i];
	            if (i == 0)
	            {
	                uilistViewItem.SetHighlighted(true);
	                this.m_CurCategory = uilistViewItem;
	                this.m_CurCategoryData = ItemBagController.msCategories[i];
	            }
	        }
	    }

	    /// <summary>
	    /// itemId is used as a position in the active bag; the context menu receives whatever
	    /// GetItemAt returns there.
	    /// </summary>
	    public void OpenItemContextMenu(int itemId)
	    {
	        IvtrItem ivtrItemFromSlot = Game.Instance.Inventory.GetItemAt(itemId);
	        ItemContextMenuController uiController = UIControllerManager.GetUIController<ItemContextMenuController>("UIItemBagContextMenuController");
	        uiController.Show(ivtrItemFromSlot);
	    }
        
	    /// <summary>
	    /// Opens the renew dialog for the item through the controller registered under
	    /// UIRenewController.
	    /// </summary>
	    public void OpenRenewMenu(IvtrItem item)
	    {
	        ItemRenewController uiController = UIControllerManager.GetUIController<ItemRenewController>("UIRenewController");
	        uiController.Open(item);
	    }

	    /// <summary>
	    /// Opens the multi-select dialog limited to items passing IsItemValidToSell, with SellItems
	    /// as the completion callback. Nothing happens when no selector is registered.
	    /// </summary>
	    public void OpenItemSelect()
	    {
	        ItemSelector uiController = UIControllerManager.GetUIController<ItemSelector>("UIItemSelectController");
	        if (uiController != null)
	        {
	            uiController.Open(new ItemSelector.ItemFilter(ItemBagController.IsItemValidToSell), new Action<Dictionary<int, int>, int>(ItemBagController.SellItems));
	        }
	    }

	    /// <summary>
	    /// Sends a sell command for the item's position, using its isBabyItem value as the pocket
	    /// type.
	    /// </summary>
	    public void SellInventoryItem(IvtrItem item)
	    {
	        this.ItemBatchSell(item.PosInInventory, item.isBabyItem);
	    }

	    /// <summary>
	    /// pocket_type 1 reads from the ServerInventory bag and any other value from the
	    /// GameSingleton bag, whichever bag is active. A stack of 5 that allows batch use opens the
	    /// quantity dialog. A stack of 1, or any item without batch use, is used at once. A missing
	    /// item is logged and ignored.
	    /// </summary>
	    public void UseItem(int itemId, int pocket_type)
	    {
	        IvtrItem ivtrItem = null;
	        if (pocket_type == 1)
	        {
	            ivtrItem = ServerInventory.GetZeroTypeBagItems().GetItemAt(itemId);
	        }
	        else
	        {
	            ivtrItem = GameSingleton.GetZeroTypeBagItems().GetItemAt(itemId);
	        }
	        if (ivtrItem == null)
	        {
	            Debug.LogError("~~~~~~~~~~~Cant find item : " + pocket_type);
	            return;
	        }
	        if (ivtrItem.AllowBatchUse && ivtrItem.Count > 1)
	        {
	            ItemUseController uiController = UIControllerManager.GetUIController<ItemUseController>("UIItemUseController");
	            uiController.Open(ivtrItem);
	        }
	        else
	        {
	            ivtrItem.Use();
	        }
	    }

	    /// <summary>
	    /// pocket_type is narrowed to a byte, so only values 0–255 pass through unchanged.
	    /// </summary>
	    private void ItemBatchSell(int id, int pocket_type)
	    {
	        ProtocolSender.SendCommand(new ItemSell
	        {
	            pos = id,
	            pocket_type = (byte)pocket_type
	        });
	    }

	    /// <summary>
	    /// Reacts to a change of worn items by rebuilding the default demo presenter as the current
	    /// role.
	    /// </summary>
	    public void OnItemListChanged()
	    {
	        this.ShowAdultDemo();
	    }

	    /// <summary>
	    /// Builds a baby scene presenter and stores it as the baby role, passing
	    /// IsBagShownForBabyScene as the validity check.
	    /// </summary>
	    public void SellSelectedItem()
	    {
	        this.SetBabyRole(DemoBabyManager.BuildBabyScene(new DemoBabyManager.ValidityCheck(this.IsBagShownForBabyScene)));
	    }

	    private void ShowAdultDemo()
	    {
	        this.SetCurrentRole(DemoBabyManager.BuildDefaultDemo(new DemoBabyManager.ValidityCheck(this.IsBagShownForAdultDemo)));
	    }
        
	    /// <summary>
	    /// Undoes the child view. The current role moves back only when a baby role also exists,
	    /// and the baby presenter gets m_OffsetPos added, reversing the shift that
	    /// PrepareChildPresenter applies on reuse.
	    /// </summary>
	    private void MovePlayerBackFromTryItemLookAt()
	    {
	        if (this.CurrentRole() != null && this.BabyRole() != null)
	        {
	            this.CurrentRole().MoveBackIntoView();
	        }
	        if (this.BabyRole() != null)
	        {
	            this.SetIdlingChildOutOfSceen(false);
	        }
	    }

	    /// <summary>
	    /// Without a RigLink it logs and stops. The first call builds the baby presenter; later
	    /// calls reuse it and subtract m_OffsetPos from its position. Each reuse therefore needs
	    /// one matching add in MovePlayerBackFromTryItemLookAt, or the presenter drifts by 10000 on
	    /// X per unmatched call.
	    /// </summary>
	    private void PrepareChildPresenter()
	    {
	        if (LocalPlayer.GetInstance().RigLink() == null)
	        {
	            Debug.LogError("No Baby taken out!!");
	            return;
	        }
	        if (this.BabyRole() == null)
	        {
	            this.SetBabyRole(DemoBabyManager.BuildBabyScene(new DemoBabyManager.ValidityCheck(this.IsBagShownForChildPrepare)));
	        }
	        else
	        {
	            this.SetIdlingChildOutOfSceen(true);
	        }
	    }

	    /// <summary>
	    /// true subtracts and false adds m_OffsetPos, so a presenter at (5,0,0) goes to (-9995,0,0)
	    /// and back. A baby role must exist.
	    /// </summary>
	    private void SetIdlingChildOutOfSceen(bool flag)
	    {
	        if (flag)
	        {
	            CharacterPresenter childPresenter = this.BabyRole();
	            childPresenter.Position(childPresenter.Position() - this.m_OffsetPos);
	        }
	        else
	        {
	            CharacterPresenter childPresenter = this.BabyRole();
	            childPresenter.Position(childPresenter.Position() + this.m_OffsetPos);
	        }
	    }

	    /// <summary>
	    /// Immediate switch to the ServerInventory bag, with the same BabyType gate as
	    /// _CoSwithItemBagType. Unlike the coroutine, it moves the current role out of view without
	    /// waiting, so a current role must already exist.
	    /// </summary>
	    public void OnSwitchToChild()
	    {
	        Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~OnSwitch2Child");
	        if (LocalPlayer.GetInstance().RigLink() == null || (int)LocalPlayer.GetInstance().RigLink().BabyType() < 3)
	        {
	            Game.Instance.Inventory = GameSingleton.GetZeroTypeBagItems();
	            PopupMessage babyLevelHint = SysMessageController.Popup(BabyManager.BabyConfig2.cannot_open_babyShop_hint, PopupMessage.MessageBoxStyle.Default, true);
	            babyLevelHint.OnConfirm = new PopupMessage.MessageCallback(ItemBagController.OnBabyHintClosed);
	            return;
	        }
	        Game.Instance.Inventory = ServerInventory.GetZeroTypeBagItems();
	        this.PrepareChildPresenter();
	        this.CurrentRole().MoveOutOfView();
	        this.ClearItemList();
	        this.m_ItemBagDlg.ChangeBagType(true);
	    }

	    /// <summary>
	    /// Proceeds only while the ServerInventory bag is active (IsAdultBag true); otherwise it
	    /// just rebuilds the list. When it proceeds, it restores the GameSingleton bag, rebuilds,
	    /// and tells the dialog to switch back. If a baby presenter exists, it also undoes the
	    /// child view.
	    /// </summary>
	    public void OnSwitchToAdult()
	    {
	        Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~OnSwitch2Adult");
	        if (!IsAdultBag())
	        {
	            this.ClearItemList();
	            return;
	        }
	        Game.Instance.Inventory = GameSingleton.GetZeroTypeBagItems();
	        this.ClearItemList();
	        this.m_ItemBagDlg.ChangeBagType(false);
	        if (this.BabyRole() != null)
	        {
	            this.MovePlayerBackFromTryItemLookAt();
	        }
	    }

	    /// <summary>
	    /// Ignored while the dialog is hidden; otherwise the wait for the role's items runs as a
	    /// coroutine.
	    /// </summary>
	    public void StartItemRefresh(List<ItemDisplay> elements, List<int> inactive_locations, long roleid, long temp, int equipChangeID)
	    {
	        if (!this.IsBagDialogShown())
	        {
	            return;
	        }
	        Game.StartCoroutine(this.RefreshItemDisplays(elements, inactive_locations, roleid, temp, equipChangeID));
	    }

	    /// <summary>
	    /// Keeps the displays and hidden locations the bag's role now wears, waits until the role
	    /// has loaded them, then redraws the item list.
	    /// </summary>
	    private IEnumerator RefreshItemDisplays(List<ItemDisplay> elements, List<int> inactive_locations, long roleid, long temp, int equipChangeID)
	    {
	        // Null arguments become empty lists, so both fields are non-null after this step.
	        this.ItemDisplays = elements ?? new List<ItemDisplay>();
	        this.InactiveLocations = inactive_locations ?? new List<int>();
	        // Stops waiting as soon as the dialog closes, and the check below then skips the
	        // redraw.
	        while (this.IsBagDialogShown() && (this.CurrentRole() == null || this.CurrentRole().Character() == null || !this.CurrentRole().Character().AreItemsReady()))
	        {
	            yield return null;
	        }
	        if (this.IsBagDialogShown())
	        {
	            this.OnItemListChanged();
	        }
	    }

	    /// <summary>
	    /// The new rows are computed before the old ones are disposed and removed. Each row is
	    /// added with RangeArriveBehaviour, and the list is then passed to
	    /// ListItemBindingRegistry.ReleaseListView.
	    /// </summary>
	    private void RefreshItems(int category0, int category1, ItemSortRule rule, UIListView itemsList)
	    {
	        ItemPictureSlots[] itemListItems = ItemBagController.BuildItemPages(category0, category1, rule);

	        foreach (ListItemProxy uilistViewItem in itemsList)
	        {
	            uilistViewItem.GetItemData().Dispose();
	        }
	        itemsList.RemoveAll();

	        for (int i = 0; i < itemListItems.Length; i++)
	        {
	            itemsList.AddItem<RangeArriveBehaviour>(itemListItems[i]);
	        }
	        ListItemBindingRegistry.Instance().ReleaseListView(itemsList);
	    }

	    /// <summary>
	    /// Count change. When the item passes the current filter and is on screen, only its row is
	    /// redrawn. Returns that row index, or -1 when no category is set, the item fails the
	    /// filter, or it is not listed.
	    /// </summary>
	    private int OnItemPicked(IvtrItem item)
	    {
	        if (this.m_CurCategoryData == null)
	        {
	            return -1;
	        }
	        int num = -1;
	        if (this.m_CurCategoryData.MatchesItem(item))
	        {
	            num = this.FindItemInItemsList(item, this.m_ItemsListView);
	            if (num >= 0)
	            {
	                this.m_ItemsListView[num].RefreshItemUI();
	            }
	        }
	        return num;
	    }

	    /// <summary>
	    /// New slot. It is inserted at the front of the list when it passes the current filter.
	    /// Needs m_CurCategoryData set, since it is not null-checked here. Returns the row index
	    /// from AddItemToItemsList, or -1.
	    /// </summary>
	    private int OnStackCompleted(IvtrItem item)
	    {
	        int result = -1;
	        if (this.m_ItemsListView != null && this.m_CurCategoryData.MatchesItem(item))
	        {
	            result = this.AddItemToItemsList(item, this.m_ItemsListView);
	        }
	        return result;
	    }

	    /// <summary>
	    /// Removed slot. Passes the item's position and count to RemoveItemInItemsList when the
	    /// item passes the current filter.
	    /// </summary>
	    private void OnStackSplitOrSellDone(IvtrItem item)
	    {
	        if (this.m_ItemsListView != null && this.m_CurCategoryData.MatchesItem(item))
	        {
	            this.RemoveItemInItemsList(item.PosInInventory, item.Count, this.m_ItemsListView);
	        }
	    }

	    /// <summary>
	    /// Looks the position up again in the active inventory and finds its row; an unlisted item
	    /// ends here. If the looked-up count exceeds num, the row is only redrawn. Otherwise the
	    /// slot is cleared and every later slot moves back one place across rows, and a last row
	    /// left empty is dropped. Example: [A,B,C][D,E,-] minus B becomes [A,C,D][E,-,-], and
	    /// [A,B,C][D,-,-] minus A becomes [B,C,D].
	    /// </summary>
	    private void RemoveItemInItemsList(int pos, int num, UIListView listview)
	    {
	        IvtrItem ivtrItem = Game.Instance.Inventory.GetItemAt(pos);
	        int num2 = this.FindItemInItemsList(ivtrItem, listview);
	        if (num2 < 0)
	        {
	            return;
	        }
	        if (ivtrItem.Count > num)
	        {
	            listview[num2].RefreshItemUI();
	            return;
	        }
	        int i;
	        for (i = 0; i < 3; i++)
	        {
	            if (((listview[num2].GetItemData() as ItemPictureSlots).slots[i].slotIndex == ivtrItem.PosInInventory))
	            {
	                break;
	            }
	        }
	        // i reaches 3 only when no column of the row holds the position; then nothing moves
	        // and the rows are just redrawn.
	        if (i < 3)
	        {
	            (listview[num2].GetItemData() as ItemPictureSlots).slots[i].ClearDisplay();
	            (listview[num2].GetItemData() as ItemPictureSlots).slots[i] = null;
	            for (int j = i; j < 2; j++)
	            {
	                (listview[num2].GetItemData() as ItemPictureSlots).slots[j] = (listview[num2].GetItemData() as ItemPictureSlots).slots[j + 1];
	                (listview[num2].GetItemData() as ItemPictureSlots).slots[j + 1] = null;
	            }
	            // Pulls each later row's first slot into the previous row's last slot, then shifts
	            // that row left and leaves its last slot null.
	            for (int k = num2 + 1; k < listview.Length; k++)
	            {
	                (listview[k - 1].GetItemData() as ItemPictureSlots).slots[2] = (listview[k].GetItemData() as ItemPictureSlots).slots[0];
	                for (int l = 1; l < 3; l++)
	                {
	                    (listview[k].GetItemData() as ItemPictureSlots).slots[l - 1] = (listview[k].GetItemData() as ItemPictureSlots).slots[l];
	                }
	                (listview[k].GetItemData() as ItemPictureSlots).slots[2] = null;
	            }
	            if ((listview[listview.Length - 1].GetItemData() as ItemPictureSlots).slots[0] == null)
	            {
	                listview.RemoveAtOnce(listview.Length - 1);
	            }
	        }
	        // Every row is redrawn, because the shift can change the content of the affected row
	        // and all rows after it.
	        for (int m = 0; m < listview.Length; m++)
	        {
	            listview[m].RefreshItemUI();
	            listview[m].RunPreloadExit();
	            listview[m].Refresh();
	        }
	    }

	    /// <summary>
	    /// Linear scan matching each slot's stored position against item.PosInInventory. Returns
	    /// the first row hit, or -1 for a null list or no hit.
	    /// </summary>
	    private int FindItemInItemsList(IvtrItem item, UIListView listview)
	    {
	        if (listview != null)
	        {
	            for (int i = 0; i < listview.Length; i++)
	            {
	                ItemPictureSlots itemBagListItem = listview[i].GetItemData() as ItemPictureSlots;
	                for (int j = 0; j < 3; j++)
	                {
	                    if (itemBagListItem.slots[j] != null && itemBagListItem.slots[j].slotIndex == item.PosInInventory)
	                    {
	                        return i;
	                    }
	                }
	            }
	        }
	        return -1;
	    }

	    /// <summary>
	    /// If the position is already listed, that row is redrawn and returned (the last match if
	    /// several). Otherwise the new item goes into the first slot of the first row, whatever the
	    /// sort rule. All slots move forward one place, a row's last slot spills into the next
	    /// row's first, and a spill from the last row becomes a new row. Example: [A,B,C][D,-,-]
	    /// plus N becomes [N,A,B][C,D,-], and [A,B,C] plus N becomes [N,A,B][C,-,-]. An empty list
	    /// gets a fresh row first. The insert returns 0.
	    /// </summary>
	    private int AddItemToItemsList(IvtrItem item, UIListView items)
	    {
	        int result = -1;
	        for (int i = 0; i < items.Length; i++)
	        {
	            ItemPictureSlots itemBagListItem = items[i].GetItemData() as ItemPictureSlots;
	            for (int j = 0; j < 3; j++)
	            {
	                if (itemBagListItem.slots[j] != null && itemBagListItem.slots[j].slotIndex == item.PosInInventory)
	                {
	                    items[i].RefreshItemUI();
	                    result = i;
	                    break;
	                }
	            }
	        }

	        if (result < 0)
	        {
	            ItemSlot itemBagListItemRef = null;
	            if (items.Length > 0)
	            {
	                // Walks rows from last to first, so each spill lands in a row that has already
	                // been shifted.
	                for (int k = items.Length - 1; k >= 0; k--)
	                {
	                    ItemPictureSlots itemBagListItem = items[k].GetItemData() as ItemPictureSlots;

	                    if (itemBagListItem.slots[2] != null)
	                    {
	                        if ((k != items.Length - 1))
	                        {
	                            (items[k + 1].GetItemData() as ItemPictureSlots).slots[0] = itemBagListItem.slots[2];
	                        }
	                        else
	                        {
	                            itemBagListItemRef = itemBagListItem.slots[2];
	                        }
	                        itemBagListItem.slots[2] = null;
	                    }

	                    // Copies slot 1 to 2, then 0 to 1. In a list where only the last row has
	                    // gaps, the old slot 0 is then overwritten by the previous row's spill or
	                    // by the new item.
	                    for (int num = 1; num >= 0; num += -1)
	                    {
	                        itemBagListItem.slots[num + 1] = itemBagListItem.slots[num];
	                    }
	                }
	            }
	            else
	            {
	                items.InsertItem<RangeArriveBehaviour>(new ItemPictureSlots(), 0);
	            }
	            (items[0].GetItemData() as ItemPictureSlots).slots[0] = new ItemSlot
	            {
	                slotIndex = item.PosInInventory
	            };
	            if (itemBagListItemRef != null)
	            {
	                ItemPictureSlots itemBagListItem2 = new ItemPictureSlots();
	                itemBagListItem2.slots[0] = itemBagListItemRef;
	                items.AddItem<RangeArriveBehaviour>(itemBagListItem2);
	            }
	            ListItemBindingRegistry.Instance().ReleaseListView(items);
	            result = 0;
	            (items[0] as RangeArriveBehaviour).StopRequested = true;
	            (items[0] as RangeArriveBehaviour).Refresh();
	        }

	        for (int l = 0; l < items.Length; l++)
	        {
	            items[l].RefreshItemUI();
	        }
	        return result;
	    }

	    /// <summary>
	    /// Disposes and removes every row, then rebuilds from the current category. Its SubCategory
	    /// and Category0 become BuildItemPages' first and second filter arguments. With no category
	    /// selected, the list stays empty.
	    /// </summary>
	    private void NotifyCategories()
	    {
	        if (this.m_ItemsListView != null)
	        {
	            foreach (ListItemProxy uilistViewItem in this.m_ItemsListView)
	            {
	                uilistViewItem.GetItemData().Dispose();
	            }
	            this.m_ItemsListView.RemoveAll();
	            if (this.m_CurCategoryData != null)
	            {
	                this.RefreshItems(this.m_CurCategoryData.SubCategory, this.m_CurCategoryData.Category0, this.m_CurCategoryData.SortRule, this.m_ItemsListView);
	            }
	        }
	    }

	    /// <summary>
	    /// Re-selecting the highlighted row does nothing. Otherwise the highlight moves, the
	    /// category data is read from the new row's InventoryCategoryItemData, and the item list is
	    /// rebuilt.
	    /// </summary>
	    public void SelectCategory(ListItemProxy newItem)
	    {
	        if (newItem == m_CurCategory)
	        {
	            return;
	        }
	        m_CurCategory.SetHighlighted(false);
	        m_CurCategory.RefreshItemUI();
	        newItem.SetHighlighted(true);
	        newItem.RefreshItemUI();
	        m_CurCategory = newItem;
	        m_CurCategoryData = ((InventoryCategoryItemData)newItem.GetItemData()).Category;
	        this.NotifyCategories();
	    }

	    
	    /// <summary>
	    /// Accepts pocketType 1 while IsAdultBag holds, and 0 while it does not. Any other pairing,
	    /// such as 0 while IsAdultBag holds or a value like 2, returns false and leaves the item
	    /// null. A true result can still carry a null item when the position is empty.
	    /// </summary>
	    private bool TryGetPocketItem(int pos, int pocketType, out IvtrItem ivtrItem)
	    {
	        bool result = false;
	        ivtrItem = null;
	        if ((pocketType == 1 && this.IsAdultBag()) || (pocketType == 0 && !this.IsAdultBag()))
	        {
	            ivtrItem = Game.Instance.Inventory.GetItemAt(pos);
	            result = true;
	        }
	        return result;
	    }
	    /// <summary>
	    /// The int-based overloads route an event to the IvtrItem handlers only when the pocket
	    /// type matches the active bag.
	    /// </summary>
	    private void OnItemPicked(int pos, int pocketType)
	    {
	        IvtrItem activeItem;
	        if (this.TryGetPocketItem(pos, pocketType, out activeItem))
	        {
	            this.OnItemPicked(activeItem);
	        }
	    }
	    private void OnStackCompleted(int pos, int pocketType)
	    {
	        IvtrItem activeItem;
	        if (this.TryGetPocketItem(pos, pocketType, out activeItem))
	        {
	            this.OnStackCompleted(activeItem);
	        }
	    }
	    private void OnStackSplitOrSellDone(int pos, int pocketType)
	    {
	        IvtrItem activeItem;
	        if (this.TryGetPocketItem(pos, pocketType, out activeItem))
	        {
	            this.OnStackSplitOrSellDone(activeItem);
	        }
	    }

	    /// <summary>
	    /// True when the active inventory is the ServerInventory bag, which OnSwitchToChild and
	    /// _CoSwithItemBagType install.
	    /// </summary>
	    public bool IsAdultBag()
	    {
	        return Game.Instance.Inventory == ServerInventory.GetZeroTypeBagItems();
	    }

	    public CharacterPresenter CurrentRole()
	    {
	        return this.m_CurModuleObject;
	    }

	    private void SetCurrentRole(CharacterPresenter item)
	    {
	        this.m_CurModuleObject = item;
	    }

	    public CharacterPresenter BabyRole()
	    {
	        return this.m_IdlingChildModuleObj;
	    }

	    private void SetBabyRole(CharacterPresenter item)
	    {
	        this.m_IdlingChildModuleObj = item;
	    }

	    /// <summary>
	    /// Returns the shared array itself, so a caller writing into it changes the category table
	    /// everywhere.
	    /// </summary>
	    public static ItemSubCategory[] GetCategories()
	    {
	        return ItemBagController.msCategories;
	    }

	    /// <summary>
	    /// Runs on the confirm popup's OK: control is re-enabled before the dialog is requested.
	    /// </summary>
	    private void OnStopActionConfirmed(MessageContext context)
	    {
	        LocalPlayer.GetInstance().SetControlEnabled(true, true);
	        this.OpenItemBagEnsure();
	    }

	    /// <summary>
	    /// Works on m_ItemBagDlg, so SetItemBagDialog must have stored it; the component argument
	    /// is not read. The GameSingleton bag is made active before NotifyCategories, so the first
	    /// fill reads it. The demo lock set here is what _CoSwithItemBagType waits on when a
	    /// pending open asks for the ServerInventory bag.
	    /// </summary>
	    private void OnOpenItemBag(UnityEngine.Component dlg)
	    {
	        ShopController.SendRoomOperate(true);
	        DemoBabyManager.IsDemoLocked = true;
	        m_ItemBagDlg.Show(true);
	        Game.Instance.Inventory = GameSingleton.GetZeroTypeBagItems();
	        this.m_ItemBagDlg.ChangeBagType(false);
	        this.ShowAdultDemo();
	        this.NotifyCategories();
	        this.RefreshMoney();
	        if (ItemBagController.PendingBagOpen == 1)
	        {
	            ItemBagController.PendingBagOpen = 0;
	            Game.StartCoroutine(this._CoSwithItemBagType());
	        }

	        PlayerGuideManager.Instance().TryTriggerEvent("OpenItemBag");
	    }

	    /// <summary>
	    /// Guide matcher. For a Pos search on a row with at least one proxy, id is compared with
	    /// the first proxy's index. In every other case, id is compared with the ID of each slot's
	    /// item in the active inventory, skipping empty slots and empty positions. The cast expects
	    /// the row data to be ItemPictureSlots.
	    /// </summary>
	    private static bool MatchesListItem(ListItemData listItem, Metadata.PlayerGuideStep.ListItemGlitter.SeachType searchType, int id)
	    {
	        if (searchType == Metadata.PlayerGuideStep.ListItemGlitter.SeachType.Pos && listItem.GetProxies().Count > 0)
	        {
	            return listItem.GetProxies()[0].GetItemIndex() == id;
	        }
	        ItemPictureSlots item = listItem as ItemPictureSlots;
	        ItemSlot[] slots = item.slots;
	        for (int i = 0; i < slots.Length; i++)
	        {
	            ItemSlot itemBagListItemRef = slots[i];
	            if (itemBagListItemRef != null && Game.Instance.Inventory.GetItemAt(itemBagListItemRef.slotIndex) != null && Game.Instance.Inventory.GetItemAt(itemBagListItemRef.slotIndex).ID == id)
	            {
	                return true;
	            }
	        }
	        return false;
	    }

	    /// <summary>
	    /// Resolves a guide target to the icon object of the slot whose item ID equals resId parsed
	    /// as a number. Returns null for a non-bag row, a non-numeric resId, a row without proxy or
	    /// slot data, no matching item, or a match beyond the UI's slot count.
	    /// </summary>
	    static GameObject FindItemSlotObject(UIListItemBase dlgItem, string resId)
	    {
	        ItemBagListItemUI itemBagListItemUI = dlgItem as ItemBagListItemUI;
	        if (itemBagListItemUI == null)
	        {
	            return null;
	        }
	        if (!resId.IsNumber())
	        {
	            return null;
	        }
	        ListItemProxy proxy = dlgItem.Proxy;
	        if (proxy == null)
	        {
	            return null;
	        }
	        ItemPictureSlots itemBagListItem = proxy.GetItemData() as ItemPictureSlots;
	        if (itemBagListItem == null)
	        {
	            return null;
	        }
	        int num = int.Parse(resId);
	        for (int i = 0; i < itemBagListItem.slots.Length; i++)
	        {
	            if (itemBagListItem.slots[i] != null && Game.Instance.Inventory.GetItemAt(itemBagListItem.slots[i].slotIndex) != null && Game.Instance.Inventory.GetItemAt(itemBagListItem.slots[i].slotIndex).ID == num)
	            {
	                if (itemBagListItemUI.slots.Length > i)
	                {
	                    return itemBagListItemUI.slots[i]._Texture_itemIcon.gameObject;
	                }
	            }
	        }
	        return null;
	    }

	    /// <summary>
	    /// An item qualifies only when it can be sold, is not out of date and is not active.
	    /// </summary>
	    private static bool IsItemValidToSell(IvtrItem item)
	    {
	        return item.CanSell && !item.OutOfDate && !item.Active;
	    }

	    /// <summary>
	    /// An empty selection sends nothing. Otherwise each pair becomes a GPair with the same key
	    /// and value. A copy of the selection is kept in ItemInventory.MultiSelling, and one
	    /// ItemMultiSell command goes out with the pocket type narrowed to sbyte.
	    /// </summary>
	    private static void SellItems(Dictionary<int, int> items, int type)
	    {
	        if (items.Count > 0)
	        {
	            LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GPair> sellList = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GPair>();
	            foreach (KeyValuePair<int, int> current in items)
	            {
	                sellList.Add(new LANRAREL.Rpcdata.GPair
	                {
	                    key = current.Key,
	                    value = current.Value
	                });
	            }
	            ItemInventory.MultiSelling = new Dictionary<int, int>(items);
	            ProtocolSender.SendCommand(new ItemMultiSell
	            {
	                itemlist = sellList,
	                pocket_type = (sbyte)type
	            });
	        }
	    }

	    /// <summary>
	    /// Validity checks handed to DemoBabyManager; all three report whether the bag dialog is
	    /// shown.
	    /// </summary>
	    private bool IsBagShownForBabyScene()
	    {
	        return this.IsBagDialogShown();
	    }

	    private bool IsBagShownForAdultDemo()
	    {
	        return this.IsBagDialogShown();
	    }

	    private bool IsBagShownForChildPrepare()
	    {
	        return this.IsBagDialogShown();
	    }

	    private static void OnBabyHintClosed(MessageContext context)
	    {
	    }

	    /// <summary>
	    /// One category entry: filter values for BuildItemPages and MatchesItem, plus the two
	    /// sprite names for its checkbox row.
	    /// </summary>
	    public class ItemSubCategory
	    {
	        public int SubCategory;
	        public int Category0;
	        public ItemSortRule SortRule;
	        public string DisplayName;

	        /// <summary>
	        /// Sprite names default to empty strings; the static table sets both for each entry.
	        /// </summary>
	        public string CheckmarkSprite = string.Empty;
	        
	        public string BackgroundSprite = string.Empty;

	        public ItemSubCategory()
	        {
	        }

	        /// <summary>
	        /// Passes when the item is valid for SortRule and its SubCategory0 equals SubCategory;
	        /// SubCategory 0 accepts every subcategory. Category0 is not consulted here. Example:
	        /// an entry with SubCategory 3 accepts an item whose SubCategory0 is 3 and rejects one
	        /// with 5.
	        /// </summary>
	        public bool MatchesItem(IvtrItem item)
	        {
	            if (item.IsValidForSortRule(this.SortRule))
	            {
	                if (item.SubCategory0 == this.SubCategory || this.SubCategory == 0)
	                {
	                    return true;
	                }
	            }
	            return false;
	        }
	    }

	}
}
