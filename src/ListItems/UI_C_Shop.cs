/*
 * Two UI controllers sit between game data and their dialogs. ShopController2 drives the shopping
 * cart. It fills the list view from the stored ShopCart or from a supplied item list, then
 * recomputes coin, bound and cash totals. At checkout it checks the player's funds and gender
 * before buying, giving or handing the cart to a callback, and it shows a success popup when a
 * server reply follows a purchase it marked pending. Its dialog, list view and cart root are
 * injected through setters. SocialController subscribes in its constructor to friend, fan, photo,
 * status and lover events, relays them to the social dialog when one is set, and detaches the same
 * handlers in Unsubscribe.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ListItems;
using Metadata;
using ActivityControllers;
using Gameplay;
using DanceGame;

namespace ListItems
{
	/// <summary>
	/// The three cost fields are only meaningful after UpdateTotals has run over the current list
	/// contents, and StartRoutine and IsReady read them without recomputing.
	/// </summary>
	public class ShopController2 : ControllerBase
	{
		/// <summary>
		/// ClampShoppingCount enforces this same 999 ceiling with a literal.
		/// </summary>
		public const int MaxItemCount = 999;

		/// <summary>
		/// Set by PurchaseCart before any Buy is sent, and cleared by the first successful reply or
		/// by SetPendingPurchase, so at most one success popup appears per cart purchase.
		/// </summary>
		private bool purchasePending;

		/// <summary>
		/// Gender passed to ShopCart.Instance whenever the stored cart is read or edited; set only
		/// when ToggleCart opens the cart.
		/// </summary>
		private Gender cartGender;

		private UIListView itemListView;

		private MBDlgBase shopDialog;

		private UIShoppingCartRoot cartRoot;

		/// <summary>
		/// Sum for GameCoin items.
		/// </summary>
		private int coinCost;

		/// <summary>
		/// Portion of RAll-priced items charged to binding money; the loop in UpdateTotals never
		/// adds to it directly.
		/// </summary>
		private int boundCost;

		/// <summary>
		/// R and RBinding item costs plus any RAll cost that binding money could not cover.
		/// </summary>
		private int cashCost;
		/// <summary>
		/// When set, StartRoutine and IsReady pass the cart to this callback instead of buying or
		/// giving directly; closing through ToggleCart and CommitAndReset clear it.
		/// </summary>
		public delegate void ShopPurchaseCallback(List<ShopItem> cartList, int currentIndex);
		public ShopPurchaseCallback onPurchaseCallback;

		public ShopController2(string name)
			: base(name)
		{
			// The returned controllers are not stored; only the act of requesting them happens
			// here.
			UIControllerProvider.GetFastBuy();
			UIControllerProvider.GetRenew();
			UIControllerProvider.GetGive();
			// Every ItemShopping_Re reply is routed to OnItemShopping under this controller's
			// name.
			MessageBus.Register(name, LANRAREL.ItemShopping_Re.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(this.OnItemShopping));
		}

		/// <summary>
		/// The answer to each bought item: a success shows the purchase result, a refusal the
		/// server's error.
		/// </summary>
		private bool OnItemShopping(LANRAREL.Command command)
		{
			LANRAREL.ItemShopping_Re re = (LANRAREL.ItemShopping_Re)command;
			// Zero is success, but OnPurchaseResult only reacts if a cart purchase is pending.
			if (re.retcode == 0)
			{
				this.OnPurchaseResult(re.retcode);
			}
			else
			{
				SysMessageController.PopupById(re.retcode);
			}
			return true;
		}

		/// <summary>
		/// Limits a count to 1..999 without consulting the item: -3 or 0 becomes 1, 1500 becomes
		/// 999, 5 stays 5.
		/// </summary>
		public static int ClampShoppingCount(ShopItem i, int count)
		{
			bool flag = count > 999;
			if (flag)
			{
				count = 999;
			}
			else
			{
				bool flag2 = count < 1;
				if (flag2)
				{
					count = 1;
				}
			}
			return count;
		}

		public override IEnumerator CreateRoutine()
		{
			return null;
		}

		public void SetShopDialog(MBDlgBase dlg)
		{
			this.shopDialog = dlg;
		}

		public void SetItemListView(UIListView value)
		{
			this.itemListView = value;
			// The view is linked back to this controller as its Controller.
			value.Controller = this;
		}

		/// <summary>
		/// Ready mirrors whether a cart root is present; UpdateTotals does nothing without one.
		/// </summary>
		public void SetCartRoot(UIShoppingCartRoot value)
		{
			this.cartRoot = value;
			bool flag = this.cartRoot == null;
			if (flag)
			{
				base.Ready = false;
			}
			else
			{
				base.Ready = true;
			}
		}

		/// <summary>
		/// Buy checkout, checked in this order: empty cart, insufficient funds, items for the other
		/// gender. Only after all three pass does it hand the items to onPurchaseCallback or buy
		/// them.
		/// </summary>
		public void StartRoutine()
		{
			bool flag = this.itemListView.Length <= 0;
			if (flag)
			{
				string no_item_in_shopcart = Config.Item<ShopWords>().no_item_in_shopcart;
				SysMessageController.Popup(no_item_in_shopcart);
			}
			else
			{
				// Fails if bound plus cash exceed R plus binding money, if cash alone exceeds R,
				// or if coins exceed game coins; e.g. cash 50 and bound 30 against R 60 and
				// binding 10 fails, since 80 > 70.
				bool flag2 = this.boundCost + this.cashCost > LocalPlayer.GetInstance().RMoney() + LocalPlayer.GetInstance().BindingMoney() || this.cashCost > LocalPlayer.GetInstance().RMoney() || this.coinCost > LocalPlayer.GetInstance().GameCoinAmount();
				if (flag2)
				{
					// When TryPromptRecharge returns true, its prompt stands in for the generic
					// not-enough-money popup.
					bool flag3 = !RechargeController.TryPromptRecharge(this.cashCost, false);
					if (flag3)
					{
						SysMessageController.Popup(Config.Item<ShopWords>().not_enough_money);
					}
				}
				else
				{
					bool flag4 = false;
					foreach (ListItemProxy current in this.itemListView)
					{
						ShopItemCell cell = current.GetItemData() as ShopItemCell;
						// A row blocks checkout only if its item is tied to one gender, is not a
						// baby item, and differs from the player's current gender; the first such
						// row ends the scan.
						bool flag5 = cell != null && cell.shopItem.Gender != Gender.Both && !cell.shopItem.IsBaby && cell.shopItem.Gender != LocalPlayer.GetInstance().CurrentGender();
						if (flag5)
						{
							flag4 = true;
							break;
						}
					}
					bool flag6 = flag4;
					if (flag6)
					{
						ShopWords shopWords = Config.Item<ShopWords>();
						PopupMessage t = SysMessageController.Popup(shopWords.hint_buy_wrong_gender);
					}
					else
					{
						// Rows without a ShopItemCell or item are skipped, and the callback starts
						// at index 0; nothing is bought here.
						bool flag7 = this.onPurchaseCallback != null;
						if (flag7)
						{
							List<ShopItem> list = new List<ShopItem>();
							for (int i = 0; i < this.itemListView.Length; i++)
							{
								ShopItemCell cell2 = this.itemListView[i].GetItemData() as ShopItemCell;
								bool flag8 = cell2 != null && cell2.shopItem != null;
								if (flag8)
								{
									list.Add(cell2.shopItem);
								}
							}
							this.onPurchaseCallback(list, 0);
						}
						else
						{
							this.PurchaseCart();
						}
					}
				}
			}
		}

		/// <summary>
		/// The pending flag is set before any Buy so that the success reply, whenever it comes,
		/// finds it set. Afterwards the dialog is closed, which also drops onPurchaseCallback, and
		/// the shop's cart count is refreshed.
		/// </summary>
		private void PurchaseCart()
		{
			PlayerGuideManager.Instance().TryTriggerEvent("BuyItem");
			for (int i = 0; i < this.itemListView.Length; i++)
			{
				ShopItemCell cell = this.itemListView[i].GetItemData() as ShopItemCell;
				bool flag = cell != null && cell.shopItem != null;
				if (flag)
				{
					this.MarkPurchasePending(cell.shopItem.GShopID, cell.shopItem.ShoppingCount);
				}
			}
			for (int j = 0; j < this.itemListView.Length; j++)
			{
				ShopItemCell cell2 = this.itemListView[j].GetItemData() as ShopItemCell;
				bool flag2 = cell2 != null && cell2.shopItem != null;
				if (flag2)
				{
					// Buy receives 2 for rows whose price kind is not Normal and 0 for Normal
					// rows.
					cell2.shopItem.Buy((cell2.displayProvider != ItemPriceKind.Normal) ? 2 : 0);
				}
			}
			this.ShowCart(false);
			ShopController uIController = UIControllerManager.GetUIController<ShopController>("UIShopController");
			uIController.UpdateCartCount(false);
		}

		/// <summary>
		/// Give checkout: the same empty-cart and funds checks as StartRoutine but no gender check.
		/// It then passes every item with its price kind to the give controller, together with
		/// onPurchaseCallback when one is set.
		/// </summary>
		public void IsReady()
		{
			bool flag = this.itemListView.Length <= 0;
			if (flag)
			{
				string no_item_in_shopcart = Config.Item<ShopWords>().no_item_in_shopcart;
				SysMessageController.Popup(no_item_in_shopcart);
			}
			else
			{
				bool flag2 = this.boundCost + this.cashCost > LocalPlayer.GetInstance().RMoney() + LocalPlayer.GetInstance().BindingMoney() || this.cashCost > LocalPlayer.GetInstance().RMoney() || this.coinCost > LocalPlayer.GetInstance().GameCoinAmount();
				if (flag2)
				{
					bool flag3 = !RechargeController.TryPromptRecharge(this.cashCost, false);
					if (flag3)
					{
						SysMessageController.Popup(Config.Item<ShopWords>().not_enough_money);
					}
				}
				else
				{
					bool flag4 = this.itemListView.Length == 0;
					if (!flag4)
					{
						GiveController uIController = UIControllerManager.GetUIController<GiveController>("UIGiveController");
						ShopItem[] array = new ShopItem[this.itemListView.Length];
						ItemPriceKind[] array2 = new ItemPriceKind[this.itemListView.Length];
						for (int i = 0; i < this.itemListView.Length; i++)
						{
							// Unlike StartRoutine this casts without a null check, so every row
							// must hold a ShopItemCell with an item.
							ShopItemCell cell = this.itemListView[i].GetItemData() as ShopItemCell;
							array[i] = cell.shopItem;
							array2[i] = cell.displayProvider;
						}
						bool flag5 = this.onPurchaseCallback != null;
						if (flag5)
						{
							uIController.GiveShopItemsWithCallback(array, array2, this.onPurchaseCallback);
						}
						else
						{
							uIController.GiveShopItems(array, array2);
						}
					}
				}
			}
		}

		/// <summary>
		/// Replaces the stored cart for that gender with the given IDs, and counts are used as
		/// given without clamping. A missing or short countArr gives 1: ids {7,8} with counts {3}
		/// yields 3 and 1.
		/// </summary>
		public void LoadCart(int[] idArr, int[] countArr, Gender gender)
		{
			ShopCart shopCart = ShopCart.Instance(gender);
			shopCart.Clear();
			for (int i = 0; i < idArr.Length; i++)
			{
				ShopItem shopItem = Shop.FindItemInShop(idArr[i]);
				bool flag = shopItem != null;
				if (flag)
				{
					int shoppingCount = 1;
					bool flag2 = countArr != null && countArr.Length > i;
					if (flag2)
					{
						shoppingCount = countArr[i];
					}
					shopItem.ShoppingCount = shoppingCount;
					shopCart.Add(shopItem);
				}
				else
				{
					// An ID not found in the shop stops loading here: items added so far stay in
					// the cleared cart and the cart is not shown.
					ShopWords shopWords = Config.Item<ShopWords>();
					SysMessageController.Popup(shopWords.no_item_hint);
					return;
				}
			}
			this.ToggleCart(true, gender);
		}

		public void ShowCart(bool isShop)
		{
			this.ToggleCart(isShop, this.cartGender);
		}

		/// <summary>
		/// Opening records the gender and requests the cart UI, continuing in OnCartRootReady.
		/// Closing hides the dialog and clears the callback, but only when a dialog was set.
		/// </summary>
		public void ToggleCart(bool isShop, Gender gender)
		{
			bool flag = isShop;
			if (flag)
			{
				this.cartGender = gender;
				DialogManager.Instance().GetUI(typeof(UIShoppingCartRoot), new Action<Component>(this.OnCartRootReady));
			}
			else
			{
				bool flag2 = this.shopDialog != null;
				if (flag2)
				{
					this.shopDialog.Show(false);
					bool flag3 = this.onPurchaseCallback != null;
					if (flag3)
					{
						this.onPurchaseCallback = null;
					}
				}
			}
		}

		/// <summary>
		/// Shows the given list instead of the stored ShopCart and installs doCheck once the UI is
		/// ready. A null doCheck keeps any existing callback, and closing here leaves the callback
		/// in place, unlike ToggleCart.
		/// </summary>
		public void OpenCartWithItems(bool isShop, List<ShopItem> cartList, ShopPurchaseCallback doCheck)
		{
			List<ShopItem> cartList2 = cartList;
			ShopPurchaseCallback doCheck2 = doCheck;
			bool flag = isShop;
			if (flag)
			{
				DialogManager.Instance().GetUI(typeof(UIShoppingCartRoot), delegate(Component obj)
				{
					this.shopDialog.DoModal();
					this.FillCart(cartList2);
					bool flag2 = doCheck2 != null;
					if (flag2)
					{
						this.onPurchaseCallback = doCheck2;
					}
				});
			}
			else
			{
				bool flag2 = this.shopDialog != null;
				if (flag2)
				{
					this.shopDialog.Show(false);
				}
			}
		}

		/// <summary>
		/// A null list leaves the view as it was; otherwise rows are rebuilt from the list and
		/// totals recomputed.
		/// </summary>
		private void FillCart(List<ShopItem> cartList)
		{
			bool flag = cartList == null;
			if (!flag)
			{
				this.itemListView.RemoveAll();
				foreach (ShopItem current in cartList)
				{
					ShopItemCell cell = new ShopItemCell();
					cell.shopItem = current;
					this.itemListView.AddItem<LazyShopItem>(cell);
				}
				this.UpdateTotals();
			}
		}

		/// <summary>
		/// Buys directly without StartRoutine's checks, then clears the callback even when no
		/// dialog was set.
		/// </summary>
		public void CommitAndReset()
		{
			this.PurchaseCart();
			this.onPurchaseCallback = null;
		}

		public void SetPendingPurchase(bool CO)
		{
			this.purchasePending = CO;
		}

		private void MarkPurchasePending(int gmid, int amount)
		{
			this.purchasePending = true;
		}

		/// <summary>
		/// Only the first successful reply after a cart purchase shows the popup, because it clears
		/// the flag. A three-item cart gets three replies but one popup.
		/// </summary>
		public void OnPurchaseResult(int responseCode)
		{
			bool flag = this.purchasePending;
			if (flag)
			{
				this.purchasePending = false;
				ShopWords shopWords = Config.Item<ShopWords>();
				SysMessageController.Popup(shopWords.hint_buy_success);
			}
		}

		/// <summary>
		/// Compares by reference and steps i back after each removal so the row that shifts into
		/// slot i is checked too; rows A,B,B with B removed leave only A.
		/// </summary>
		public void RemoveFromCart(ShopItem item)
		{
			for (int i = 0; i < this.itemListView.Length; i++)
			{
				bool flag = (this.itemListView[i].GetItemData() as ShopItemCell).shopItem == item;
				if (flag)
				{
					this.itemListView.RemoveAtOnce(i);
					i--;
				}
			}
			// The stored cart is edited after the view, then totals and, if the shop controller is
			// ready, its list are refreshed.
			ShopCart.Instance(this.cartGender).Remove(item);
			this.UpdateTotals();
			ShopController uIController = UIControllerManager.GetUIController<ShopController>("UIShopController");
			bool flag2 = uIController.IsReady();
			if (flag2)
			{
				uIController.RefreshItemList();
			}
		}

		/// <summary>
		/// Totals must be summed after the list is rebuilt, hence this order.
		/// </summary>
		public void ReloadCart()
		{
			this.PopulateFromCart();
			this.UpdateTotals();
		}

		/// <summary>
		/// Each row costs Price3 for Alternate rows, otherwise Price1, times ShoppingCount.
		/// GameCoin rows add to coins, R and RBinding rows to cash, and RAll rows to a pool split
		/// afterward; any other money type adds nothing.
		/// </summary>
		public void UpdateTotals()
		{
			bool flag = this.cartRoot == null;
			if (!flag)
			{
				this.cashCost = 0;
				this.boundCost = 0;
				this.coinCost = 0;
				// Running RAll total, allocated between binding money and cash after the loop.
				int num = 0;
				for (int i = 0; i < this.itemListView.Length; i++)
				{
					ShopItemCell cell = this.itemListView[i].GetItemData() as ShopItemCell;
					int num2 = cell.shopItem.Price1;
					bool flag2 = cell.displayProvider == ItemPriceKind.Alternate;
					if (flag2)
					{
						num2 = cell.shopItem.Price3;
					}
					MoneyType moneyType = cell.shopItem.MoneyType;

					if (moneyType == MoneyType.GameCoin)
					{
						this.coinCost += num2 * cell.shopItem.ShoppingCount;
					}
					else
					{
						if (moneyType == MoneyType.RBinding)
						{
							this.cashCost += num2 * cell.shopItem.ShoppingCount;
						}
						else
						{
							if (moneyType == MoneyType.RAll)
							{
								num += num2 * cell.shopItem.ShoppingCount;
							}
							else
							{
								if (moneyType == MoneyType.R)
								{
									this.cashCost += num2 * cell.shopItem.ShoppingCount;
								}
							}
						}
					}
				}
				// boundCost is still 0 here. With binding 100 and RAll 40, all 40 goes to bound.
				// With RAll 150, bound becomes 100 and cash gains 50. With binding 0, cash gains
				// all 150, and an RAll total equal to the binding money ends the same on either
				// branch.
				bool flag3 = LocalPlayer.GetInstance().BindingMoney() - this.boundCost > num;
				if (flag3)
				{
					this.boundCost += num;
				}
				else
				{
					bool flag4 = LocalPlayer.GetInstance().BindingMoney() > this.boundCost;
					if (flag4)
					{
						this.cashCost += num - LocalPlayer.GetInstance().BindingMoney() + this.boundCost;
						this.boundCost = LocalPlayer.GetInstance().BindingMoney();
					}
					else
					{
						this.cashCost += num;
					}
				}
				// The cart root shows both the cart's costs and the player's current balances.
				this.cartRoot.SetMoney(this.cashCost, this.boundCost, this.coinCost);
				this.cartRoot.SetPlayerMoney(LocalPlayer.GetInstance().RMoney(), LocalPlayer.GetInstance().BindingMoney(), LocalPlayer.GetInstance().GameCoinAmount());
			}
		}

		/// <summary>
		/// Rebuilds rows from the stored cart for cartGender, and does nothing before a list view
		/// is set.
		/// </summary>
		private void PopulateFromCart()
		{
			bool flag = this.itemListView == null;
			if (!flag)
			{
				this.itemListView.RemoveAll();
				ShopCart shopCart = ShopCart.Instance(this.cartGender);
				foreach (ShopItem current in shopCart)
				{
					ShopItemCell cell = new ShopItemCell();
					cell.shopItem = current;
					this.itemListView.AddItem<LazyShopItem>(cell);
				}
			}
		}

		public Gender GetCartGender()
		{
			return this.cartGender;
		}

		/// <summary>
		/// Continuation of ToggleCart's UI request; shopDialog must already be set when this runs.
		/// </summary>
		private void OnCartRootReady(Component obj)
		{
			this.shopDialog.DoModal();
			this.ReloadCart();
			PlayerGuideManager.Instance().TryTriggerEvent("OpenShoppingCart");
		}
	}

	/// <summary>
	/// Each relay tests socialRoot first, since events can arrive while no dialog is set.
	/// </summary>
	internal class SocialController : ControllerBase
	{
		private UISocialRoot socialRoot;

		private PlayerMenuController playerMenu;

		/// <summary>
		/// Every handler added here has a matching removal in Unsubscribe; adding one without the
		/// other leaves this controller attached to that source.
		/// </summary>
		public SocialController(string name)
			: base(name)
		{
			PhotoCache.Instance.AddFacePhotoHandler(new PhotoCache.FacePhotoHandler(this.OnFacePhotoLoaded));
			PhotoCache.Instance.AddLinePhotoHandler(new PhotoCache.LinePhotoHandler(this.OnLinePhotoLoaded));
			FriendActionHelper.OnFriendAdded += new Action<SocialPlayer>(this.OnFriendAdd);
			FriendActionHelper.OnFriendModified += new Action<SocialPlayer>(this.OnFriendModify);
			FriendActionHelper.OnFriendRemoved += new Action<SocialPlayer, SocialPlayer.SocialCategory>(this.OnFriendRemove);
			FriendActionHelper.OnFanAdded += new Action<RecentContact>(this.OnFanAdd);
			FriendActionHelper.OnFanModified += new Action<RecentContact>(this.OnFanModify);
			FriendActionHelper.OnFanRemoved += new Action<RecentContact>(this.OnFanDelete);
			FriendActionHelper.OnListAdded += new Action<SocialPlayer.SocialCategory>(this.OnListAdd);
			FriendActionHelper.AddInfoHandler(new Action<SocialPlayerState>(this.OnInfoUpdate));
			FriendActionHelper.OnFriendStatusChanged += new Action<long, bool>(this.OnFriendStatus);
			CoupleManager.Instance().OnLoverAdded += new Action<long, bool>(this.OnLoverChanged);
			CoupleManager.Instance().OnLoverRemoved += new Action<long, bool>(this.OnLoverChanged);
			this.playerMenu = UIControllerProvider.GetPlayerMenu();
		}

		public void StartRoutine()
		{
			DialogManager.Instance().GetUI(typeof(UISocialRoot), new Action<Component>(this.OnLineFriendListReady));
		}

		public void Name()
		{
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.HideLineFriendListDlg();
			}
		}

		/// <summary>
		/// True only while a dialog exists and its line friend list is showing.
		/// </summary>
		public bool IsReady()
		{
			bool flag = this.socialRoot;
			return flag && this.socialRoot.IsShowLineFriendListDlg();
		}

		public void ShowRoleList()
		{
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.ShowLineFriendRoleListDlg();
			}
		}

		public void ShowCurrentPage()
		{
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.ShowCurrentPage();
			}
		}

		public void UpdateCurrentPage()
		{
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.UpdateCurrentPage();
			}
		}

		private void OnLinePhotoLoaded(string url, Texture2D image)
		{
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.SetLineImage(url, image);
			}
		}

		public void SetRecallState(string id, bool bIsRecall)
		{
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.SetRecallState(id, bIsRecall);
			}
		}

		public void RefreshButtons()
		{
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.SetButtonEnable();
			}
		}

		private void OnLoverChanged(long charId, bool isMarried)
		{
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.OnLoverChanged();
			}
		}

		private void OnFriendAdd(SocialPlayer emd)
		{
			Debug.Log("SocialManager.onAdd " + emd.Name);
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.OnAdd(emd);
			}
		}

		private void OnFriendModify(SocialPlayer emd)
		{
			Debug.Log("SocialManager.onModify " + emd.Name);
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.OnModify(emd);
			}
		}

		private void OnFriendRemove(SocialPlayer emd, SocialPlayer.SocialCategory type)
		{
			Debug.Log("SocialManager.onRemove " + emd.Name);
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.OnRemove(emd, type);
			}
		}

		private void OnFanAdd(RecentContact emd)
		{
			Debug.Log("SocialManager.onAddFan " + emd.Name);
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.OnAdd(emd);
			}
			// The fan message is queued even when no dialog is open.
			LeftMessageIconController.AddMessage(new LeftMessage.FriendMessage());
		}

		private void OnFanModify(RecentContact emd)
		{
			Debug.Log("SocialManager.onModifyFan " + emd.Name);
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.OnModify(emd);
			}
		}

		private void OnFanDelete(RecentContact emd)
		{
			Debug.Log("SocialManager.onDelFan " + emd.Name);
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.OnRemove(emd);
			}
		}

		private void OnListAdd(SocialPlayer.SocialCategory type)
		{
			Debug.Log("SocialManager.onAddList");
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.OnAddList(type);
			}
		}

		private void OnInfoUpdate(SocialPlayerState emd)
		{
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.UpdateInfo(emd);
			}
		}

		/// <summary>
		/// The notice wording follows the player's stored IsOnline rather than the Status argument;
		/// unknown IDs are ignored.
		/// </summary>
		private void OnFriendStatus(long CharID, bool Status)
		{
			SocialPlayer player = FriendActionHelper.FindPlayer(CharID);
			bool flag = player != null;
			if (flag)
			{
				ChatMessenger.ShowSystemNotice(string.Format(player.IsOnline ? Config.Item<SocialString>().formatFriendLogin : Config.Item<SocialString>().formatFriendLogout, player.Name));
				bool flag2 = this.socialRoot;
				if (flag2)
				{
					this.socialRoot.OnModify(player);
				}
			}
		}

		private void OnFacePhotoLoaded(int ntype, long charId, Texture2D image, bool isRequest)
		{
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.SetImage(ntype, charId, image);
			}
		}

		public override IEnumerator CreateRoutine()
		{
			return null;
		}

		/// <summary>
		/// Does nothing in a PlayRoom world. A busy player who is following gets a plain hint; any
		/// other busy player gets a confirm popup whose OK re-enables control, then opens the
		/// dialog.
		/// </summary>
		public void OpenSocial(bool isShow)
		{
			bool isShow2 = isShow;
			bool flag = WorldBase.Current().WorldType() == WorldType.PlayRoom;
			if (!flag)
			{
				bool flag2 = LocalPlayer.GetInstance().IsMainPlayerBusy();
				if (flag2)
				{
					bool flag3 = LocalPlayer.GetInstance().IsFollowing();
					if (flag3)
					{
						SysMessageController.Popup(Config.Item<NonDanceActionMsgConfig>().in_interactive_instant_action_hint, PopupMessage.MessageBoxStyle.Default);
					}
					else
					{
						PopupMessage popup = SysMessageController.Popup(Config.Item<NonDanceActionMsgConfig>().cant_open_social_hint, PopupMessage.MessageBoxStyle.Confirm);
						popup.OnOk = delegate(MessageContext userdata)
						{
							LocalPlayer.GetInstance().SetControlEnabled(true, true);
							this.ShowSocialRoot(isShow2);
						};
					}
				}
				else
				{
					this.ShowSocialRoot(isShow2);
				}
			}
		}

		/// <summary>
		/// The dialog is shown only if socialRoot has been set by the time the UI request
		/// completes.
		/// </summary>
		public void ShowSocialRoot(bool isShow)
		{
			bool isShow2 = isShow;
			DialogManager.Instance().GetUI(typeof(UISocialRoot), delegate(Component dlg)
			{
				bool flag = this.socialRoot;
				if (flag)
				{
					this.socialRoot.Show(isShow2);
				}
			});
		}

		public void ForwardSocialEvent(long charId, Gender gender, string nickname)
		{
			this.playerMenu.ShowPlayerMenu(charId, gender, nickname);
		}

		public void SetSocialRoot(UISocialRoot dlg)
		{
			this.socialRoot = dlg;
			bool flag = this.socialRoot == null;
			if (flag)
			{
				base.Ready = false;
			}
			else
			{
				base.Ready = true;
			}
		}

		public bool IsSocialVisible()
		{
			return this.socialRoot && this.socialRoot.Visible;
		}

		/// <summary>
		/// Unlike the other members this does not test socialRoot, so a dialog must be set.
		/// </summary>
		public void SetSocialVisible(bool CO)
		{
			bool flag = CO;
			if (flag)
			{
				this.socialRoot.Show(true);
			}
			else
			{
				this.socialRoot.Show(false);
			}
		}

		/// <summary>
		/// Fresh delegates remove the earlier subscriptions because delegates compare equal by
		/// target and method.
		/// </summary>
		public override void Unsubscribe()
		{
			PhotoCache.Instance.RemoveFacePhotoHandler(new PhotoCache.FacePhotoHandler(this.OnFacePhotoLoaded));
			PhotoCache.Instance.RemoveLinePhotoHandler(new PhotoCache.LinePhotoHandler(this.OnLinePhotoLoaded));
			FriendActionHelper.OnFriendAdded -= new Action<SocialPlayer>(this.OnFriendAdd);
			FriendActionHelper.OnFriendModified -= new Action<SocialPlayer>(this.OnFriendModify);
			FriendActionHelper.OnFriendRemoved -= new Action<SocialPlayer, SocialPlayer.SocialCategory>(this.OnFriendRemove);
			FriendActionHelper.OnFanAdded -= new Action<RecentContact>(this.OnFanAdd);
			FriendActionHelper.OnFanModified -= new Action<RecentContact>(this.OnFanModify);
			FriendActionHelper.OnFanRemoved -= new Action<RecentContact>(this.OnFanDelete);
			FriendActionHelper.OnListAdded -= new Action<SocialPlayer.SocialCategory>(this.OnListAdd);
			FriendActionHelper.RemoveInfoHandler(new Action<SocialPlayerState>(this.OnInfoUpdate));
			FriendActionHelper.OnFriendStatusChanged -= new Action<long, bool>(this.OnFriendStatus);
			CoupleManager.Instance().OnLoverAdded -= new Action<long, bool>(this.OnLoverChanged);
			CoupleManager.Instance().OnLoverRemoved -= new Action<long, bool>(this.OnLoverChanged);
		}

		/// <summary>
		/// Continuation of StartRoutine's UI request.
		/// </summary>
		private void OnLineFriendListReady(Component obj)
		{
			bool flag = this.socialRoot;
			if (flag)
			{
				this.socialRoot.ShowLineFriendListDlg();
			}
		}
	}
}
