/*
 * Runs an in-game shop: it loads the shop UI, fills a category list and an item list, keeps a
 * per-gender shopping cart, and shows selected clothing on a preview character. Opening goes
 * through OpenShopTab, which may first ask the player to stop an action. The dialog callback then
 * sets the gender, reloads items and refreshes the coin labels, cart count and preview. Category
 * clicks, money filters, gender changes and mode switches each call ReloadItems, which rebuilds
 * the item list from the Shop data. The preview character is a static session shared across
 * instances. ShopItemCell and LazyShopItem load item pictures only while a row is near the visible
 * range.
 */
namespace ListItems
{
    using DanceGame;
    using Gameplay;
    using App.Layout;
    using LANRAREL;
    using LANRAREL.Common;
    using LANRAREL.Rpcdata;
    using Metadata;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public partial class ShopController : ControllerBase
    {
        /// <summary>
        /// Assigned nowhere in this class.
        /// </summary>
        private AvatarBuilder avatarBuilder;
        private MBDlgBase shopDialog;
        private UIShopRoot shopRoot;
        private UIListView itemListView;
        private UIListView categoryListView;
        /// <summary>
        /// The category row that is currently highlighted. OnCategoryClicked unhighlights it, so it
        /// must be set before the first click; SetCategoryListView or SyncCategorySelection sets
        /// it.
        /// </summary>
        private ListItemProxy selectedCategoryItem;
        /// <summary>
        /// Holds one of the objects in categories itself, so the other methods compare categories
        /// by reference.
        /// </summary>
        private ShopCategory currentCategory;
        /// <summary>
        /// Fixed set of eight tabs. Index 0 has PrimaryId -1, which FillItemList takes to mean the
        /// whole shop; the rest are filtered by PrimaryId, in the order 1, 2, 3, 4, 5, 7, 6.
        /// </summary>
        private ShopCategory[] categories;
        private UILabel goldenCoinLabel;
        private UILabel blueCoinLabel;
        private UILabel gameCoinLabel;
        private Gender currentGender;
        /// <summary>
        /// 0 means the player shop and 1 the baby shop. GetShopType, UpdateCartCount and
        /// RefreshForGender branch on it.
        /// </summary>
        public int shopMode;
        /// <summary>
        /// Null shows every currency. See MatchesMoneyFilter for how RAll is treated.
        /// </summary>
        public MoneyType? moneyFilter;
        /// <summary>
        /// When this is 2 as the dialog opens, it is reset to 0 and the shop opens in baby mode
        /// instead of the normal refresh.
        /// </summary>
        public static int openPhase;
        /// <summary>
        /// Set by SetGender to block a second gender refresh. ReleaseGenderLock clears it, and so
        /// does SetShopMode when the mode does not change.
        /// </summary>
        public static bool genderLocked;
        /// <summary>
        /// Static, so every instance and caller shares a single preview character. ShowPlayerDemo
        /// and ShowBabyDemo hide the old one before replacing it.
        /// </summary>
        private static CharacterPresenter activeSession;
        /// <summary>
        /// One-shot predicate. ReloadItems applies it to the freshly built list and then clears it.
        /// </summary>
        private ItemFilter itemFilter;

        public ShopController() : base("UIShopController")
        {
            // Each category is built once here, and the rest of the class compares categories
            // against these exact instances.
            this.categories = new ShopCategory[] { new ShopCategory { PrimaryId = -1, SecondaryId = -1, CheckmarkSprite = "common_checkbox_a02_checkmark_adorn08", BackgroundSprite = "common_checkbox_a02_background_adorn08" }, new ShopCategory { PrimaryId = 1, SecondaryId = -1, CheckmarkSprite = "common_checkbox_a02_checkmark_adorn03", BackgroundSprite = "common_checkbox_a02_background_adorn03" }, new ShopCategory { PrimaryId = 2, SecondaryId = -1, CheckmarkSprite = "common_checkbox_a02_checkmark_adorn01", BackgroundSprite = "common_checkbox_a02_background_adorn01" }, new ShopCategory { PrimaryId = 3, SecondaryId = -1, CheckmarkSprite = "common_checkbox_a02_checkmark_adorn02", BackgroundSprite = "common_checkbox_a02_background_adorn02" }, new ShopCategory { PrimaryId = 4, SecondaryId = -1, CheckmarkSprite = "common_checkbox_a02_checkmark_adorn05", BackgroundSprite = "common_checkbox_a02_background_adorn05" }, new ShopCategory { PrimaryId = 5, SecondaryId = -1, CheckmarkSprite = "common_checkbox_a02_checkmark_adorn04", BackgroundSprite = "common_checkbox_a02_background_adorn04" }, new ShopCategory { PrimaryId = 7, SecondaryId = -1, CheckmarkSprite = "common_checkbox_a02_checkmark_adorn07", BackgroundSprite = "common_checkbox_a02_background_adorn07" }, new ShopCategory { PrimaryId = 6, SecondaryId = -1, CheckmarkSprite = "common_checkbox_a02_checkmark_adorn06", BackgroundSprite = "common_checkbox_a02_background_adorn06" } };
            // Keeps the coin labels current while the shop exists. OnCashChanged limits this to
            // two world types.
            CommandDispatcher.Instance.SubscribeCashChanged(new CommandDispatcher.VoidCallback(this.OnCashChanged));
        }

        /// <summary>
        /// Writes the three balances into the coin labels. It does nothing until BindShopRoot has
        /// run, and the labels themselves come from BindDialog.
        /// </summary>
        public void StartRoutine()
        {
            if (this.shopRoot != null)
            {
                this.goldenCoinLabel.text = string.Empty + LocalPlayer.GetInstance().RMoney();
                this.blueCoinLabel.text = string.Empty + LocalPlayer.GetInstance().BindingMoney();
                this.gameCoinLabel.text = string.Empty + LocalPlayer.GetInstance().GameCoinAmount();
            }
        }

        private void OnCashChanged()
        {
            // Balance updates in any other world type are ignored.
            if ((WorldBase.Current().WorldType() == WorldType.WaitRoom) || (WorldBase.Current().WorldType() == WorldType.RoleCreateRoom))
            {
                this.StartRoutine();
            }
        }

        public override IEnumerator CreateRoutine()
        {
            // Loads the same "UIshop" level twice, first with the flag set to false and then
            // without the flag, waiting for each to finish.
            yield return Game.StartCoroutine(UiLoader.LoadLevelWithFlag("UIshop", false));
            yield return Game.StartCoroutine(UiLoader.LoadLevel("UIshop"));
        }

        public bool IsReady()
        {
            return ((this.shopDialog != null) && this.shopDialog.IsShow());
        }

        /// <summary>
        /// Must run before anything that touches the labels or list views. It also builds the
        /// category list through SetCategoryListView.
        /// </summary>
        public void BindDialog(MBDlgBase dialog)
        {
            this.shopDialog = dialog;
            this.goldenCoinLabel = this.shopDialog.GetDlgItem("subdialog_R_golden").transform.GetComponentNull<UILabel>("Label_coin_RGolden_value");
            this.blueCoinLabel = this.shopDialog.GetDlgItem("subdialog_R_blue").transform.GetComponentNull<UILabel>("Label_coin_RBlue_value");
            this.gameCoinLabel = this.shopDialog.GetDlgItem("subdialog_G").transform.GetComponentNull<UILabel>("Label_coin_G_value");
            this.SetCategoryListView(dialog.GetDlgItem<UIListView>("list_category"));
            this.SetItemListView(dialog.GetDlgItem<UIListView>("list_item"));
        }

        public void BindShopRoot(UIShopRoot root)
        {
            this.shopRoot = root;
        }

        public void OpenShopForGender(Gender gender)
        {
            this.OpenShopTab(gender, -1);
        }

        /// <summary>
        /// Opening may be put off behind a prompt. If the player is busy while following, only a
        /// hint is shown and the shop stays closed. If the player is busy otherwise, or a bound
        /// rig's child is outside the home, a confirmation is shown, and its OK handler clears that
        /// state and calls OpenShopTabInternal with the same gender and tab. Otherwise the tab is
        /// chosen and the dialog shown here.
        /// </summary>
        public void OpenShopTab(Gender gender, int tabId)
        {
            if (LocalPlayer.GetInstance().IsMainPlayerBusy())
            {
                if (LocalPlayer.GetInstance().IsFollowing())
                {
                    SysMessageController.Popup(Config.Item<NonDanceActionMsgConfig>().in_interactive_instant_action_hint, PopupMessage.MessageBoxStyle.Default);
                    return;
                }
                PopupMessage stopActionPrompt = SysMessageController.Popup(Config.Item<ShopWords>().stop_action_first, PopupMessage.MessageBoxStyle.Confirm);
                stopActionPrompt.OnOk = userdata =>
                {
                    LocalPlayer.GetInstance().SetControlEnabled(true, true);
                    this.OpenShopTabInternal(gender, tabId);
                    return;
                };
                return;
            }
            if (((LocalPlayer.GetInstance().RigLink() != null) && LocalPlayer.GetInstance().RigLink().IsBound()) && LocalPlayer.GetInstance().RigLink().IsChildOutsideHome())
            {
                PopupMessage stopRigPrompt = SysMessageController.Popup(Config.Item<ShopWords>().stop_action_first, PopupMessage.MessageBoxStyle.Confirm);
                stopRigPrompt.OnOk = userdata =>
                {
                    LocalPlayer.GetInstance().RigLink().ReleaseBaby(true);
                    this.OpenShopTabInternal(gender, tabId);
                    return;
                };
                return;
            }
            if (tabId >= 0)
            {
                // The modulo wraps out-of-range tabs. For example, tabId 9 with 8 categories gives
                // index 1, which is PrimaryId 1. A negative tabId selects the whole-shop tab at
                // index 0.
                this.currentCategory = this.categories[tabId % this.categories.Length];
            }
            else
            {
                this.currentCategory = this.categories[0];
            }
            // The rest happens only once DialogManager supplies the UIShopRoot. It marks the room
            // state, locks the demo baby and shows the dialog, and then either switches to baby
            // mode or reloads items, balances, cart count, preview and category highlight.
            DialogManager.Instance().GetUI(typeof(UIShopRoot), obj =>
            {
                SendRoomOperate(true);
                DemoBabyManager.IsDemoLocked = true;
                this.shopDialog.Show(true);
                this.currentGender = gender;
                this.shopRoot.SetShopGender(this.currentGender);
                if (openPhase == 2)
                {
                    openPhase = 0;
                    this.SetShopMode(true);
                }
                else
                {
                    this.ReloadItems();
                    this.StartRoutine();
                    this.UpdateCartLabel();
                    this.ShowPlayerDemo(this.currentGender);
                    this.SyncCategorySelection();
                    this.shopRoot.RefreshUI(this.shopMode);
                    PlayerGuideManager.Instance().TryTriggerEvent("OpenShop");
                }
            });
        }

        /// <summary>
        /// Repeats the open sequence of OpenShopTab without the busy and rig checks. It is called
        /// from those prompts' OK handlers once the blocking state has been cleared.
        /// </summary>
        private void OpenShopTabInternal(Gender gender, int tabId)
        {
            if (tabId >= 0)
            {
                this.currentCategory = this.categories[tabId % this.categories.Length];
            }
            else
            {
                this.currentCategory = this.categories[0];
            }
            DialogManager.Instance().GetUI(typeof(UIShopRoot), obj =>
            {
                SendRoomOperate(true);
                DemoBabyManager.IsDemoLocked = true;
                this.shopDialog.Show(true);
                this.currentGender = gender;
                this.shopRoot.SetShopGender(this.currentGender);
                if (openPhase == 2)
                {
                    openPhase = 0;
                    this.SetShopMode(true);
                }
                else
                {
                    this.ReloadItems();
                    this.StartRoutine();
                    this.UpdateCartLabel();
                    this.ShowPlayerDemo(this.currentGender);
                    this.SyncCategorySelection();
                    this.shopRoot.RefreshUI(this.shopMode);
                    PlayerGuideManager.Instance().TryTriggerEvent("OpenShop");
                }
            });
        }

        public void SetShopOpen(bool open)
        {
            this.SetShopOpenTab(open, -1);
        }

        /// <summary>
        /// Opening uses the local player's current gender. Closing only hides the dialog, and does
        /// nothing if BindDialog has not run yet.
        /// </summary>
        public void SetShopOpenTab(bool open, int tabId)
        {
            if (open)
            {
                this.OpenShopTab(LocalPlayer.GetInstance().CurrentGender(), tabId);
            }
            else if (this.shopDialog != null)
            {
                this.shopDialog.Show(false);
            }
        }

        /// <summary>
        /// Only in the wait room: sends a RoomOperate with 0x11 when opening or 0x12 when closing,
        /// and records the pending mall state on the local player.
        /// </summary>
        public static void SendRoomOperate(bool isOpen)
        {
            if (WorldBase.Current().WorldType() == WorldType.WaitRoom)
            {
                ProtocolSender.SendCommand(new LANRAREL.RoomOperate { oper = isOpen ? ((sbyte)0x11) : ((sbyte)0x12) });
                LocalPlayer.GetInstance().SetMallPending(isOpen);
            }
        }

        /// <summary>
        /// Redraws every item row in place without rebuilding the list, for example after prices or
        /// ownership change.
        /// </summary>
        public void RefreshItemList()
        {
            if (this.shopRoot != null)
            {
                this.UpdateCartLabel();
                for (int i = 0; i < this.itemListView.Length; i++)
                {
                    this.itemListView[i].RefreshItemUI();
                }
            }
        }

        public void RefreshRechargeController()
        {
            RechargeController controller = UIControllerManager.GetUIController<RechargeController>("UIRechargeController");
            controller.Name();
        }

        public void SetMoneyFilter(MoneyType? filter)
        {
            MoneyType? currentFilter = this.moneyFilter;
            // Compares the nullable values by value and by presence. Null to null, or RAll to
            // RAll, skips the reload. Null to a set value reloads even when that value equals the
            // enum default.
            if (!((currentFilter.GetValueOrDefault() == filter.GetValueOrDefault()) && ((currentFilter != null) == (filter != null))))
            {
                this.moneyFilter = filter;
                this.ReloadItems();
            }
        }

        /// <summary>
        /// Linear scan of the current gender's cart, comparing with ==.
        /// </summary>
        public bool IsInCart(ShopItem shopItem)
        {
            foreach (ShopItem item in this.GetCart())
            {
                if (item == shopItem)
                {
                    return true;
                }
            }
            return false;
        }

        private void SetItemListView(UIListView listView)
        {
            this.itemListView = listView;
            listView.Controller = this;
        }

        /// <summary>
        /// Rebuilds the category list, wrapping each category in a GiftRequest. If no category is
        /// chosen yet, the first row is highlighted and becomes current. Otherwise the row holding
        /// the current category is highlighted.
        /// </summary>
        private void SetCategoryListView(UIListView listView)
        {
            this.categoryListView = listView;
            listView.Controller = this;
            listView.RemoveAll();
            for (int i = 0; i < this.categories.Length; i++)
            {
                this.categoryListView.AddItem(new GiftRequest { Gift = this.categories[i] });
                ListItemProxy cell = this.categoryListView[i];
                if ((this.currentCategory == null) && (i == 0))
                {
                    cell.SetHighlighted(true);
                    this.selectedCategoryItem = cell;
                    this.currentCategory = this.categories[i];
                }
                else if ((this.currentCategory != null) && (this.categories[i] == this.currentCategory))
                {
                    cell.SetHighlighted(true);
                    this.selectedCategoryItem = cell;
                }
            }
        }

        /// <summary>
        /// Rebuilds the item list for the current category. Each row's data is disposed, the list's
        /// motion is stopped with EndSpring and the rows are removed, and then FillItemList adds
        /// the matching items. If an ItemFilter is set, the matching rows are collected. The last
        /// match is selected after a delay, and all matches are added to the cart a frame at a time
        /// by the AddItems coroutine.
        /// </summary>
        private void ReloadItems()
        {
            if (this.shopRoot != null)
            {
                foreach (ListItemProxy cell in this.itemListView)
                {
                    cell.GetItemData().Dispose();
                }
                this.itemListView.EndSpring(false);
                this.itemListView.RemoveAll();
                if (this.currentCategory != null)
                {
                    this.FillItemList(this.currentCategory.PrimaryId, this.currentCategory.SecondaryId, this.GetShopType(), this.currentCategory.SubType, this.itemListView);
                    // Runs right after the list is filled, before the filter pass reads the new
                    // rows.
                    ListItemBindingRegistry.Instance().ReleaseListView(this.itemListView);
                    if (this.GetItemFilter() != null)
                    {
                        List<ShopItem> inventoryItems = new List<ShopItem>();
                        ListItemProxy cellToSelect = null;
                        foreach (ListItemProxy cell in this.itemListView)
                        {
                            if ((cell.GetItemData() is ItemPictureController) && this.GetItemFilter()(cell.GetItemData() as ItemPictureController))
                            {
                                // Overwritten on every match, so the last matching row is the one
                                // that gets selected.
                                cellToSelect = cell;
                                inventoryItems.Add((cell.GetItemData() as ItemPictureController).shopItem);
                            }
                        }
                        // Cleared before the coroutine starts, so the filter applies to this
                        // reload only, and the cart additions below cannot trigger it again.
                        this.SetItemFilter(null);
                        if (cellToSelect != null)
                        {
                            Debug.LogError("Select Item " + cellToSelect.GetItemIndex());
                            this.itemListView.SetSelectItemDelay(3, cellToSelect);
                        }
                        if (inventoryItems.Count > 0)
                        {
                            // Runs on shopRoot, so the coroutine depends on that component's
                            // lifetime.
                            this.shopRoot.StartCoroutine(this.AddItems(inventoryItems));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns an iterator over the given items; see AddItemsIterator.MoveNext.
        /// </summary>
        [System.Diagnostics.DebuggerHidden]
        private IEnumerator AddItems(IEnumerable<ShopItem> items)
        {
            return new AddItemsIterator { items = items, sourceItems = items, owner = this };
        }

        /// <summary>
        /// With no filter every item passes. A filter of RAll lets through items priced in RAll or
        /// RBinding. Any other filter needs an exact match, so RBinding shows only RBinding items.
        /// </summary>
        private bool MatchesMoneyFilter(ShopItem item)
        {
            MoneyType? currentFilter = this.moneyFilter;
            if (!currentFilter.HasValue)
            {
                return true;
            }
            MoneyType filter = currentFilter.Value;
            if (filter != MoneyType.RAll)
            {
                return (item.MoneyType == this.moneyFilter.Value);
            }
            MoneyType moneyType = item.MoneyType;
            return ((moneyType == MoneyType.RAll) || (moneyType == MoneyType.RBinding));
        }

        /// <summary>
        /// Picks the item source by ids. A primaryId of -1 takes the whole shop for the type and
        /// gender, a secondaryId of -1 takes the first-level sub-shop, and otherwise the
        /// second-level one. Each item that passes the money filter becomes a PickupRangeController
        /// row wrapping an ItemPictureController.
        /// </summary>
        private void FillItemList(int primaryId, int secondaryId, ShopType shopType, ShopSortRule subType, UIListView listView)
        {
            Shop shop = Shop.GetShop(shopType, this.currentGender);
            IEnumerable<ShopItem> items = null;
            if (primaryId == -1)
            {
                items = shop;
            }
            else if (secondaryId == -1)
            {
                items = shop.GetSubShop1((uint) primaryId, subType);
            }
            else
            {
                items = shop.GetSubShop2((uint) primaryId, (uint) secondaryId, subType);
            }
            if (items != null)
            {
                foreach (ShopItem item in items)
                {
                    if (this.MatchesMoneyFilter(item))
                    {
                        listView.AddItem<PickupRangeController>(new ItemPictureController(item));
                    }
                }
            }
        }

        /// <summary>
        /// If the category list is empty it is rebuilt. Otherwise exactly the row whose GiftRequest
        /// holds the current category is highlighted, and the rest are unhighlighted, changing only
        /// rows whose state differs.
        /// </summary>
        private void SyncCategorySelection()
        {
            if (this.categoryListView.Length == 0)
            {
                if (this.categoryListView != null)
                {
                    this.SetCategoryListView(this.categoryListView);
                }
            }
            else
            {
                foreach (ListItemProxy cell in this.categoryListView)
                {
                    if ((((GiftRequest) cell.GetItemData()).Gift == this.currentCategory))
                    {
                        this.selectedCategoryItem = cell;
                        if (!cell.IsHighlighted())
                        {
                            cell.SetHighlighted(true);
                        }
                    }
                    else if (cell.IsHighlighted())
                    {
                        cell.SetHighlighted(false);
                    }
                }
            }
        }

        /// <summary>
        /// Clicking the row that is already selected does nothing. Otherwise the highlight moves,
        /// the category changes, a guide event named after the PrimaryId fires (for example
        /// "SwitchShopCategory-1" for the whole shop), and the items reload.
        /// </summary>
        public void OnCategoryClicked(ListItemProxy item)
        {
            if (this.selectedCategoryItem != item)
            {
                this.selectedCategoryItem.SetHighlighted(false);
                this.selectedCategoryItem.RefreshItemUI();
                item.SetHighlighted(true);
                item.RefreshItemUI();
                this.currentCategory = (item.GetItemData() as GiftRequest).Gift;
                this.selectedCategoryItem = item;
                PlayerGuideManager.Instance().TryTriggerEvent("SwitchShopCategory" + this.currentCategory.PrimaryId);
                this.ReloadItems();
            }
        }

        /// <summary>
        /// With items in the cart, opens the cart controller for the current gender and reloads the
        /// item list. With an empty cart, only a message pops up.
        /// </summary>
        public void Checkout()
        {
            if (this.GetCart().Count > 0)
            {
                ShopController2 controller = UIControllerManager.GetUIController<ShopController2>("UIShoppingCartController");
                controller.ToggleCart(true, this.GetGender());
                this.ReloadItems();
            }
            else
            {
                string text = Config.Item<ShopWords>().no_item_in_shopcart;
                SysMessageController.Popup(text);
            }
        }

        /// <summary>
        /// Empties the current gender's cart first, so the label then shows the count after
        /// clearing. It redraws every row so none still shows as selected, and, when refreshDemo is
        /// set and the dialog is showing, rebuilds the player or baby preview to match shopMode.
        /// </summary>
        public void UpdateCartCount(bool refreshDemo)
        {
            if (this.shopRoot != null)
            {
                this.GetCart().Clear();
                UILabel component = this.shopDialog.GetDlgItem("Button_quickStart").transform.Find("Label").GetComponent<UILabel>();
                string text = component.text;
                int index = text.IndexOf("(");
                if (index != -1)
                {
                    text = text.Substring(0, index);
                }
                component.text = text + "(" + this.GetCart().Count + ")";
                foreach (ListItemProxy cell in this.itemListView)
                {
                    cell.RefreshItemUI();
                }
                if (this.IsReady() && refreshDemo)
                {
                    if (this.shopMode != 1)
                    {
                        this.ShowPlayerDemo(this.currentGender);
                    }
                    else
                    {
                        this.ShowBabyDemo(this.currentGender);
                    }
                }
            }
        }

        /// <summary>
        /// Null items are ignored. Adding fires a guide event named after the item's GShopID. Only
        /// equipment and adornment items are tried on the preview character.
        /// </summary>
        public void SetItemSelected(ShopItem item, bool selected)
        {
            if (item != null)
            {
                if (!selected)
                {
                    this.GetCart().Remove(item);
                }
                else
                {
                    this.GetCart().Add(item);
                    PlayerGuideManager.Instance().TryTriggerEvent("SelectShopItem" + item.GShopID);
                }
                if ((item is EquipShopItem) || (item is AdormentShopItem))
                {
                    this.PreviewItem(item, selected);
                }
                this.UpdateCartLabel();
            }
        }

        /// <summary>
        /// Selecting the mode that is already active only clears genderLocked. A real switch clears
        /// the money filter, returns to the whole-shop tab, reloads, empties the current cart and
        /// the other gender's cart, refreshes the UI and builds the matching preview.
        /// </summary>
        public void SetShopMode(bool babyMode)
        {
            int mode = babyMode ? 1 : 0;
            if (this.shopMode == mode)
            {
                genderLocked = false;
            }
            else
            {
                this.shopMode = mode;
                this.moneyFilter = null;
                this.currentCategory = this.categories[0];
                this.ReloadItems();
                this.UpdateCartCount(false);
                this.UpdateCartLabel();
                if (this.currentGender == Gender.Female)
                {
                    ShopCart.Instance(Gender.Male).Clear();
                }
                else
                {
                    ShopCart.Instance(Gender.Female).Clear();
                }
                this.SyncCategorySelection();
                this.shopRoot.RefreshUI(this.shopMode);
                if (mode != 1)
                {
                    this.ShowPlayerDemo(this.currentGender);
                }
                else
                {
                    this.ShowBabyDemo(this.currentGender);
                }
            }
        }

        /// <summary>
        /// Replaces any "(n)" suffix on the quick-start button with the cart count. For example,
        /// "Buy(3)" becomes "Buy" and then "Buy(2)" once the cart holds two items. Text before the
        /// first "(" is kept.
        /// </summary>
        private void UpdateCartLabel()
        {
            if (this.shopRoot != null)
            {
                UILabel component = this.shopDialog.GetDlgItem("Button_quickStart").transform.Find("Label").GetComponent<UILabel>();
                string text = component.text;
                int index = text.IndexOf("(");
                if (index != -1)
                {
                    text = text.Substring(0, index);
                }
                component.text = text + "(" + this.GetCart().Count + ")";
            }
        }

        /// <summary>
        /// Without a preview character, the item is still selected in the cart but nothing is tried
        /// on.
        /// </summary>
        private void PreviewItem(ShopItem item, bool selected)
        {
            CharacterPresenter session = GetActiveSession();
            if (session != null)
            {
                item.OnSelected(session, selected);
                this.RemoveMissingPreviewItems();
            }
        }

        /// <summary>
        /// Re-applies every equipment and adornment item in the cart to a newly built preview
        /// character, so the preview matches the cart after a gender or mode change.
        /// </summary>
        private void ApplyCartPreview()
        {
            if (GetActiveSession() == null)
            {
                return;
            }
            foreach (ShopItem item in this.GetCart())
            {
                if ((item is EquipShopItem) || (item is AdormentShopItem))
                {
                    item.OnSelected(GetActiveSession(), true);
                }
            }
        }

        /// <summary>
        /// After a try-on, removes each equipment or adornment item from the cart that the preview
        /// character does not hold by ItemID. The removals are collected first so the cart is not
        /// changed while being enumerated, and then the affected rows are redrawn.
        /// </summary>
        private void RemoveMissingPreviewItems()
        {
            List<ShopItem> inventoryShopItemsToRemove = new List<ShopItem>();
            foreach (ShopItem item2 in this.GetCart())
            {
                if (((item2 is EquipShopItem) || (item2 is AdormentShopItem)) && (GetActiveSession().Character().FindItemById(item2.ItemID) == null))
                {
                    inventoryShopItemsToRemove.Add(item2);
                }
            }
            foreach (ShopItem item3 in inventoryShopItemsToRemove)
            {
                this.GetCart().Remove(item3);
            }
            for (int i = 0; i < this.itemListView.Length; i++)
            {
                // Assumes every row's data is an ItemPictureController, as FillItemList creates.
                if (inventoryShopItemsToRemove.Contains((this.itemListView[i].GetItemData() as ItemPictureController).shopItem))
                {
                    this.itemListView[i].RefreshItemUI();
                }
            }
        }

        public void ReleaseGenderLock()
        {
            genderLocked = false;
            DemoBabyManager.ExitDemoBaby();
        }

        /// <summary>
        /// Resets to player mode and rebuilds the demo player where the local player stands.
        /// Position and rotation are read before the fly state stops, and a preview session must
        /// exist at this point. It also removes the camera look-at part, clears both genders'
        /// carts, restores focus, sends the close room operation and unloads the list rows.
        /// </summary>
        public void CloseShop()
        {
            this.shopMode = 0;
            Vector3 position = LocalPlayer.GetInstance().GetPosition();
            Quaternion rotation = ((SceneNode) LocalPlayer.GetInstance()).GetRotation();
            GetActiveSession().StopFlyState();
            GameObject cameraObject = GameObject.Find("FixedCamera");
            MBCameraLookAtPlayerPart lookAtPart = cameraObject.GetComponent<MBCameraLookAtPlayerPart>();
            if (null != lookAtPart)
            {
                UnityEngine.Object.Destroy(lookAtPart);
            }
            DemoBabyManager.EnterDemoPlayer(position, rotation);
            ShopCart.Instance(Gender.Female).Clear();
            ShopCart.Instance(Gender.Male).Clear();
            FocusHelper.ForceSetFocusType(FocusHelper.FocusType2.b);
            SendRoomOperate(false);
            this.itemListView.ForeUnloadAllItem();
            PlayerGuideManager.Instance().TryTriggerEvent("CloseShop");
        }

        /// <summary>
        /// The old preview's renderers are turned off before the static session is replaced, so
        /// only one preview stays visible.
        /// </summary>
        private void ShowPlayerDemo(Gender gender)
        {
            if (GetActiveSession() != null)
            {
                GetActiveSession().SetRenderersEnabled(false);
                SetActiveSession(null);
            }
            SetActiveSession(DemoBabyManager.GetDemoBabyForRoleCreate(gender, null));
        }

        private void ShowBabyDemo(Gender gender)
        {
            Debug.Log("~~~~~~~~~~~~~~~~~~~ShowBabyDemo");
            if (GetActiveSession() != null)
            {
                GetActiveSession().SetRenderersEnabled(false);
                SetActiveSession(null);
            }
            SetActiveSession(DemoBabyManager.BuildDemoBabyScene(gender, null, null));
        }

        /// <summary>
        /// Adds rows without applying the money filter.
        /// </summary>
        private void AddShopItems(UIListView listView, ShopItem[] items)
        {
            for (int i = 0; i < items.Length; i++)
            {
                listView.AddItem<PickupRangeController>(new ItemPictureController(items[i]));
            }
        }

        /// <summary>
        /// Baby mode rebuilds the baby preview. Player mode reloads items, rebuilds the player
        /// preview, re-applies the cart and updates the count.
        /// </summary>
        private void RefreshForGender()
        {
            if (this.shopMode == 1)
            {
                this.RefreshBabyMode();
            }
            else
            {
                this.ReloadItems();
                this.ShowPlayerDemo(this.currentGender);
                this.ApplyCartPreview();
                this.UpdateCartLabel();
            }
        }

        private void RefreshBabyMode()
        {
            this.ReloadItems();
            this.ShowBabyDemo(this.currentGender);
            this.ApplyCartPreview();
            this.UpdateCartLabel();
        }

        /// <summary>
        /// Carts are per gender, so changing currentGender also changes which cart every cart
        /// method reads and writes.
        /// </summary>
        private ShopCart GetCart()
        {
            return ShopCart.Instance(this.currentGender);
        }

        public static CharacterPresenter GetActiveSession()
        {
            return activeSession;
        }

        public static void SetActiveSession(CharacterPresenter session)
        {
            activeSession = session;
        }

        public Gender GetGender()
        {
            return this.currentGender;
        }

        /// <summary>
        /// Always stores the gender, but refreshes only while the dialog is showing and the gender
        /// lock is clear. The lock is then set, so later calls just store the gender until the lock
        /// is released.
        /// </summary>
        public void SetGender(Gender gender)
        {
            this.currentGender = gender;
            if (this.IsReady())
            {
                if (genderLocked)
                {
                    Debug.Log("~~~~~~~~~~~~~~~~~~~_gender Lock");
                }
                else
                {
                    genderLocked = true;
                    this.RefreshForGender();
                    this.shopRoot.SetShopGender(this.currentGender);
                }
            }
        }

        /// <summary>
        /// Baby mode always uses the Baby shop type. Otherwise the type comes from the current
        /// category, falling back to Common when none is chosen.
        /// </summary>
        public ShopType GetShopType()
        {
            if (this.shopMode == 1)
            {
                return ShopType.Baby;
            }
            if (this.currentCategory == null)
            {
                Debug.Log("~~~~~~~~~~~~~~~~~~Confused ShopType, return Metadata.ShopType.Common");
                return ShopType.Common;
            }
            return this.currentCategory.ShopType;
        }

        public void SetItemFilter(ItemFilter filter)
        {
            this.itemFilter = filter;
        }

        public ItemFilter GetItemFilter()
        {
            return this.itemFilter;
        }

        /// <summary>
        /// One category tab. SecondaryId -1 means no second-level filter, and the two sprite names
        /// style its checkbox.
        /// </summary>
        public class ShopCategory
        {
            public string BackgroundSprite = string.Empty;
            public int PrimaryId;
            public int SecondaryId;
            public ShopSortRule SubType;
            public ShopType ShopType;
            public string Label;
            public string CheckmarkSprite = string.Empty;
        }

        private sealed partial class AddItemsIterator : IEnumerator, IDisposable, IEnumerator<object>
        {
            internal IEnumerable<ShopItem> items;
            internal IEnumerator<ShopItem> itemEnumerator;
            internal ShopItem currentItem;
            internal IEnumerator listEnumerator;
            internal ListItemProxy listEntry;
            internal IEnumerator<ShopItem> filteredEnumerator;
            internal ShopItem filteredItem;
            internal int state;
            internal object current;
            internal IEnumerable<ShopItem> sourceItems;
            internal ShopController owner;

            [System.Diagnostics.DebuggerHidden]
            public void Dispose()
            {
                this.state = -1;
            }

            /// <summary>
            /// Puts one item a frame into the cart, skipping those already in it, and redraws the
            /// item's row so it shows as selected.
            /// </summary>
            public bool MoveNext()
            {
                // The first call takes the enumerator and moves to state 1, so later calls
                // continue from where the previous one stopped.
                if (this.state == 0)
                {
                    this.itemEnumerator = this.items.GetEnumerator();
                    this.state = 1;
                }
                while (this.state == 1 && this.itemEnumerator.MoveNext())
                {
                    this.currentItem = this.itemEnumerator.Current;
                    // Items already in the cart are passed over without taking up a frame.
                    if (this.owner.IsInCart(this.currentItem))
                    {
                        continue;
                    }
                    this.owner.SetItemSelected(this.currentItem, true);
                    foreach (ListItemProxy entry in this.owner.itemListView)
                    {
                        ItemPictureController picture = entry.GetItemData() as ItemPictureController;
                        if (picture != null && picture.shopItem == this.currentItem)
                        {
                            entry.RefreshItemUI();
                        }
                    }
                    // Yields null, so the coroutine waits one frame before the next item.
                    this.current = null;
                    return true;
                }
                // Once the items run out, the iterator stays finished, and later calls also return
                // false.
                this.state = -1;
                return false;
            }

            [System.Diagnostics.DebuggerHidden]
            void IEnumerator.Reset()
            {
                // Resetting is not supported; make a new iterator with AddItems instead.
                throw new NotSupportedException();
            }

            object IEnumerator<object>.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            object IEnumerator.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return this.current;
                }
            }
        }

        /// <summary>
        /// Predicate that ReloadItems runs on each item row to choose which items to select and add
        /// to the cart.
        /// </summary>
        public delegate bool ItemFilter(ItemPictureController item);
    }

    /// <summary>
    /// Row data that owns one item's picture. It loads the picture on demand and refreshes the row
    /// when it finishes.
    /// </summary>
    public class ShopItemCell : ListItemData
    {
        public ShopItem shopItem;
        public ItemPriceKind displayProvider;
        public ItemDisplay itemDisplay;
        private AsyncTask downloadTask;
        /// <summary>
        /// Cached so the same predicate instance is passed to AsyncTask on every bind.
        /// </summary>
        private static AsyncTask.TaskPredicate isDoneCheck;

        /// <summary>
        /// Replaces the picture only when it is missing or belongs to another ItemID, starts its
        /// download if not finished, and queues a task that refreshes the row once IsDone holds.
        /// The previous downloadTask is passed to Enqueue along with the new request. A null
        /// shopItem destroys any existing picture.
        /// </summary>
        public void BindDisplay()
        {
            if (this.shopItem != null)
            {
                if ((this.itemDisplay == null) || (this.itemDisplay.ID != this.shopItem.ItemID))
                {
                    if (this.itemDisplay != null)
                    {
                        this.itemDisplay.DestroyObject();
                    }
                    this.itemDisplay = new PictureItem(this.shopItem.ItemID);
                }
                if (!this.itemDisplay.IsDone)
                {
                    this.itemDisplay.StartDownload();
                }
                this.downloadTask = AsyncTask.Enqueue(this.downloadTask, this.itemDisplay, isDoneCheck ?? (isDoneCheck = target => (target as ItemDisplay).IsDone), target =>
                {
                    base.Refresh();
                    return true;
                });
            }
            else
            {
                if (this.itemDisplay != null)
                {
                    this.itemDisplay.DestroyObject();
                }
                this.itemDisplay = null;
            }
        }

        /// <summary>
        /// Destroys the picture and cancels the pending task, so a later BindDisplay starts a fresh
        /// download.
        /// </summary>
        public void UnbindDisplay()
        {
            if (this.itemDisplay != null)
            {
                this.itemDisplay.DestroyObject();
                this.itemDisplay = null;
            }
            AsyncTask.Cancel(this.downloadTask);
            this.downloadTask = null;
        }
    }

    /// <summary>
    /// List row whose picture is loaded when it enters the preload range and released when it
    /// leaves. Its data must be a ShopItemCell.
    /// </summary>
    public class LazyShopItem : ListItemProxy
    {
        public LazyShopItem()
        {
            // The two callbacks are paired, so every bind on entry is matched by an unbind on
            // exit.
            this.AddPreloadRange(2f, 2f, 1f, 1f, new PreloadRange.RangeArriveDelegate(this.OnEnterRange), new PreloadRange.RangeArriveDelegate(this.OnExitRange));
        }

        private bool OnEnterRange(ListItemProxy item)
        {
            (this.GetItemData() as ShopItemCell).BindDisplay();
            return true;
        }

        private bool OnExitRange(ListItemProxy item)
        {
            (this.GetItemData() as ShopItemCell).UnbindDisplay();
            // Logs the row index each time a picture is released.
            Debug.Log("Unload " + this.GetItemIndex());
            return true;
        }
    }
}
