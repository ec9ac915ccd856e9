using ActivityControllers;
using Gameplay;
using LANRAREL.Rpcdata;
using ListItems;
using Metadata;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

namespace LANRAREL.Tests
{
	/// <summary>
	/// The shop's and the bag's server replies, handed on from the game link with the shipped
	/// metadata, the boot object and a world up.
	/// </summary>
	[Collection("Engine")]
	public class ShopTests
	{
		/// <summary>
		/// From the start, our role selected (created and dressed first, where asked) and in the
		/// hall, with what the start puts up there; logged in first, where asked, to a listener of
		/// the test's own, whose socket is returned.
		/// </summary>
		static Socket Boot(bool linked = false, bool created = false)
		{
			HandOnTests.Start();
			Socket server = linked ? HandOnTests.LogIn() : null;
			HandOnTests.SelectRole(1, created: created);
			HandOnTests.EnterHall();
			Game.Instance.Inventory = GameSingleton.GetZeroTypeBagItems();
			CurrentRoom.Enter(CurrentRoom.EntrySource.a);
			return server;
		}

		static string Shown()
		{
			return UIControllerProvider.GetSysMessage().CurrentPopup().Text;
		}

		/// <summary>A dialog of the shopping cart's screen, which the start puts up in the hall.</summary>
		static T CartDialog<T>(string name) where T : MBDlgBase
		{
			return (T)GameObject.Find("UIShoppingCartRoot").GetComponent<UIShoppingCartRoot>().GetDialog(name);
		}

		static void End()
		{
			Activities.TutorialManager.Instance().SetBubbleFinished(false);
			FrameLoop.Reset();
		}

		/// <summary>
		/// A fast buy is refused while the money falls short and bought once the money notice
		/// covers it. The shop, opened from its entry in the hall, lists the shipped offers; its
		/// quick start with nothing picked says so; two of them, picked into its cart, go to the
		/// cart by its quick start, which shows their shipped costs by money type. The cart is
		/// given through its give dialog, with the message typed there, to the receiver named
		/// there, and bought through its buy button: the answer to the first shows the purchase
		/// hint, the refusal of the second the server's error.
		/// </summary>
		[Fact]
		public void PurchaseAnswersShowTheSuccessAndTheRefusal()
		{
			Socket server = Boot(true);
			// The fast buy of the first item, refused while the game coins fall short; bought, which
			// closes its dialog, once the money notice covers the price.
			UIFastBuyDlg fastBuy = CartDialog<UIFastBuyDlg>("dialog_quickBuy");
			FastBuyController.OpenFastBuy(19001);
			UIControllerProvider.GetFastBuy().StartRoutine();
			Assert.Equal(Config.Item<ShopWords>().not_enough_money, Shown());
			Assert.True(fastBuy.IsShow());
			HandOnTests.Receive(new MoneyNotify { money = 100 });
			UIControllerProvider.GetFastBuy().StartRoutine();
			Assert.False(fastBuy.IsShow());

			// The shop, opened from the hall's navigation as its shop button opens it, lists the
			// shipped offers; the two, picked into the shop's cart as their rows pick them, go to
			// the cart by the shop's quick start.
			UIControllerManager.GetUIController<NavigationPresenter>("UINavigationPageController").OpenShop();
			MBDlgBase shop = GameObject.Find("UIShopRoot").GetComponent<UIShopRoot>().GetDialog("dialog_shop");
			Assert.True(shop.IsShow());
			ShopItem[] offers = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(
				shop.GetDlgItem<UIListView>("list_item"), row => ((ItemPictureController)row.GetItemData()).shopItem));
			Assert.Equal(new[] { 19101, 19102 }, System.Linq.Enumerable.OrderBy(
				System.Linq.Enumerable.Select(offers, offer => offer.GShopID), id => id));
			shop.GetDlgItem("Button_quickStart").SendMessage("OnClick");
			Assert.Equal(Config.Item<ShopWords>().no_item_in_shopcart, Shown());
			foreach (ShopItem offer in offers)
			{
				UIControllerProvider.GetShop().SetItemSelected(offer, true);
			}
			shop.GetDlgItem("Button_quickStart").SendMessage("OnClick");

			// The cart, which its screen fills once up, shows its items' costs by money type (the
			// shipped offers' 10 R and 100 game coins), with the cash the cash notice gives. Its
			// give button opens the give dialog, whose send does nothing while no receiver is named
			// and, once one is, sends the cart's items as a gift, with the message typed there.
			HandOnTests.Receive(new CashNotify { cash = 1000 });
			MBDlgBase cart = CartDialog<MBDlgBase>("dialog_shoppingCart");
			Assert.True(cart.IsShow());
			Assert.Equal("10", cart.GetDlgItem<UILabel>("Label_costR").text);
			Assert.Equal("0", cart.GetDlgItem<UILabel>("Label_costRBinding").text);
			Assert.Equal("100", cart.GetDlgItem<UILabel>("Label_costG").text);
			UIGiveDlg give = CartDialog<UIGiveDlg>("dialog_give");
			cart.GetDlgItem("Button_give").SendMessage("OnClick");
			Assert.True(give.IsShow());
			PopupMessage shown = UIControllerProvider.GetSysMessage().CurrentPopup();
			give.GetDlgItem("Button_send").SendMessage("OnClick");
			Assert.Same(shown, UIControllerProvider.GetSysMessage().CurrentPopup());
			give.GetDlgItem<UIInput>("Input_sendTo").text = "friend";
			give.GetDlgItem<UIInput>("Input_message").text = "gift_message";
			give.GetDlgItem("Button_send").SendMessage("OnClick");
			PopupMessage confirm = UIControllerProvider.GetSysMessage().CurrentPopup();
			confirm.OnOk(confirm.Context);
			ItemShoppingSend gift = Assert.Single(HandOnTests.Sent<ItemShoppingSend>(server));
			Assert.Equal("friend", gift.receiver_name.ToString());
			Assert.Equal("gift_message", gift.content.ToString());
			Assert.Equal(2, gift.details.Count);
			HandOnTests.Receive(new ItemShoppingSend_Re());
			Assert.Equal(Config.Item<ShopWords>().send_success, Shown());
			Assert.False(give.IsShow());

			// Its buy button buys the cart.
			cart.GetDlgItem("Button_buy").SendMessage("OnClick");
			Assert.Equal(2, HandOnTests.Sent<ItemShopping>(server).Count);
			Assert.Equal(HandleResult.OK, HandOnTests.Receive(new ItemShopping_Re { gshop_idx = 19101 }));
			Assert.Equal(Config.Item<ShopWords>().hint_buy_success, Shown());
			HandOnTests.Receive(new ItemShopping_Re { retcode = 7, gshop_idx = 19102 });
			Assert.Equal(ErrorMessages.Instance().GetErrorMessage(7), Shown());
			HandOnTests.LogOut(server);
			End();
		}

		/// <summary>
		/// The inventory asked for on entering the world fills the player's bag at the server's
		/// positions, past the worn slots; a use answered takes the used items off the stack, and a
		/// stack used up leaves the bag, as do the stacks the sale cart sold once the sale is
		/// answered. A stack's context menu, opened on the bag's screen put up in the hall, lists
		/// its actions; its renew is refused while the money falls short. An out-of-date stack's
		/// menu offers its renew, sent once the money notice covers it; the renew answered puts the
		/// stack in date again, and the answer to its use, with nothing taken off, makes it active.
		/// </summary>
		[Fact]
		public void InventoryFillsTheBagAndAnsweredUsesTakeFromTheStack()
		{
			Boot(created: true);
			ItemInventory bag = GameSingleton.GetZeroTypeBagItems();
			int first = bag.GetOffset();
			InventoryGet_Re inventory = new InventoryGet_Re { capacity = 20 };
			inventory.items.Add(new GInventory { id = 19001, pos = first, count = 3 });
			inventory.items.Add(new GInventory { id = 19002, pos = first + 1, count = 1 });
			inventory.items.Add(new GInventory { id = 19003, pos = first + 2, count = 5 });
			try
			{
				Assert.Equal(HandleResult.OK, HandOnTests.Receive(inventory));
				Assert.Equal(first + 20, bag.GetCapacity());
				Assert.Equal(3, bag.GetOccupiedCount());
				Assert.Equal(19003, bag.GetItemAt(first + 2).ID);
				Assert.Equal(5, bag.GetItemAt(first + 2).Count);

				// The first stack's context menu, opened on the bag's screen the start puts up in
				// the hall, lists its actions and the close entry.
				ItemBagController itemBag = UIControllerProvider.GetItemBag();
				UIDlgItemContextMenu menu = (UIDlgItemContextMenu)GameObject.Find("UIItemBagRoot")
					.GetComponent<UIItemBagRoot>().GetDialog("dialog_itemOperation");
				itemBag.OpenItemContextMenu(first);
				Assert.True(menu.IsShow());
				ItemBagMenuItemName names = Config.Item<ItemBagMenuItemName>();
				Assert.Equal(new[] { names.use, names.give, Config.Item<PlayerMenu>().Close },
					System.Linq.Enumerable.Select(menu.GetDlgItem<UIListView>("list_button"),
						row => ((ItemContextMenuController.ContextMenuEntry)row.GetItemData()).Text));
				// Its renew, with the shop's offers the role's selection sets up: refused while the
				// game coins fall short; opened again once the money notice covers the price, sent,
				// which closes its dialog.
				ItemRenewController renewing = UIControllerProvider.GetRenew();
				UIItemRenewDlg renew = CartDialog<UIItemRenewDlg>("dialog_renew");
				itemBag.OpenRenewMenu(bag.GetItemAt(first));
				renewing.StartRoutine();
				Assert.Equal(Config.Item<ShopWords>().not_enough_money, Shown());
				Assert.True(renew.IsShow());
				HandOnTests.Receive(new MoneyNotify { money = 100 });

				HandOnTests.Receive(new ItemUse_Re { pos = first });
				HandOnTests.Receive(new ItemUseNotify { pos = first, id = 19001, count = 1 });
				Assert.Equal(2, bag.GetItemAt(first).Count);
				HandOnTests.Receive(new ItemUseNotify { pos = first + 1, id = 19002, count = 1 });
				Assert.Null(bag.GetItemAt(first + 1));
				Assert.Equal(2, bag.GetOccupiedCount());

				// Two sales from the sale cart, each answered: the second's answer takes off only what
				// the second sold.
				ItemSelector sale = UIControllerManager.GetUIController<ItemSelector>("UIItemSelectController");
				itemBag.OpenItemSelect();
				sale.Confirm(new System.Collections.Generic.Dictionary<int, int> { { first, 1 } }, 0);
				HandOnTests.Receive(new ItemMultiSell_Re());
				Assert.Equal(1, bag.GetItemAt(first).Count);
				itemBag.OpenItemSelect();
				sale.Confirm(new System.Collections.Generic.Dictionary<int, int> { { first + 2, 5 } }, 0);
				HandOnTests.Receive(new ItemMultiSell_Re());
				Assert.Equal(1, bag.GetItemAt(first).Count);
				Assert.Equal(1, bag.GetOccupiedCount());

				// Past the server's time, a stack of the renewable item is out of date: its menu offers
				// renew and destroy; its renew, the money now covering the price, is sent, which closes
				// its dialog; once the renew is answered the stack is in date and its menu offers its use.
				SessionController.GetInstance().DispatchProtocol(new GetServerTime_Re { servertime = 1000 });
				InventoryGet_Re expired = new InventoryGet_Re { capacity = 20 };
				expired.items.Add(new GInventory { id = 19001, pos = first, count = 1, expire_date = 500 });
				HandOnTests.Receive(expired);
				itemBag.OpenItemContextMenu(first);
				ItemContextMenuController.ContextMenuEntry[] entries = System.Linq.Enumerable.ToArray(
					System.Linq.Enumerable.Select(menu.GetDlgItem<UIListView>("list_button"),
						row => (ItemContextMenuController.ContextMenuEntry)row.GetItemData()));
				Assert.Equal(new[] { names.renew, names.destroy, Config.Item<PlayerMenu>().Close },
					System.Linq.Enumerable.Select(entries, entry => entry.Text));
				UIControllerManager.GetUIController<ItemContextMenuController>("UIItemBagContextMenuController")
					.OnMenuEntryClicked(entries[0]);
				Assert.True(renew.IsShow());
				renewing.StartRoutine();
				Assert.False(renew.IsShow());
				HandOnTests.Receive(new ItemRecharge_Re { pos = first, expire_date = 2000 });
				Assert.False(bag.GetItemAt(first).OutOfDate);
				itemBag.OpenItemContextMenu(first);
				Assert.Equal(names.use, ((ItemContextMenuController.ContextMenuEntry)
					menu.GetDlgItem<UIListView>("list_button")[0].GetItemData()).Text);

				// Its use, which puts it on: the server's answer lists its position active and,
				// nothing taken off, -1 inactive; the stack is active.
				UIControllerManager.GetUIController<ItemContextMenuController>("UIItemBagContextMenuController")
					.OnMenuEntryClicked((ItemContextMenuController.ContextMenuEntry)
						menu.GetDlgItem<UIListView>("list_button")[0].GetItemData());
				ItemActivate_Re activated = new ItemActivate_Re { oper = 1, pos = first };
				activated.active_pos.Add(new ItemPosLoc { pos = first });
				activated.inactive_pos.Add(new ItemPosLoc { pos = -1 });
				Assert.Equal(HandleResult.OK, HandOnTests.Receive(activated));
				Assert.True(bag.GetItemAt(first).Active);
			}
			finally
			{
				bag.ClearAll();
				End();
			}
		}
	}
}
