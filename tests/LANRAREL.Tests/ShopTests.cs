using ActivityControllers;
using Gameplay;
using LANRAREL.Rpcdata;
using ListItems;
using Metadata;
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
		static void Boot()
		{
			HandOnTests.LoadShippedMetadata();
			HandOnTests.Boot(false);
			Game.Instance.Inventory = GameSingleton.GetZeroTypeBagItems();
			CurrentRoom.a(CurrentRoom.GameModeType.a);
		}

		static string Shown()
		{
			return UIControllerProvider.GetSysMessage().CurrentPopup().Text;
		}

		/// <summary>
		/// A dialog as its screen (a prefab, absent here) holds it, blank, under the screen's root:
		/// the controls it binds, each a path under the dialog, of the kind named before it; started
		/// as the engine starts a screen once made, which binds it to its controller.
		/// </summary>
		static T Dialog<T>(params object[] controls) where T : MBDlgBase
		{
			GameObject dialog = new GameObject(typeof(T).Name, typeof(MBDialog));
			dialog.transform.parent = new GameObject("UIRoot").transform;
			dialog.GetComponent<MBDialog>().Name = typeof(T).Name;
			dialog.GetComponent<MBDialog>().Mutex = new MBDialog.MutexSlot[0];
			System.Type kind = null;
			foreach (object control in controls)
			{
				if (control is System.Type)
				{
					kind = (System.Type)control;
					continue;
				}
				Transform parent = dialog.transform;
				foreach (string name in ((string)control).Split('/'))
				{
					Transform child = parent.Find(name);
					if (child == null)
					{
						child = new GameObject(name).transform;
						child.parent = parent;
					}
					parent = child;
				}
				parent.gameObject.AddComponent(kind);
			}
			T screen = dialog.AddComponent<T>();
			screen.StartOnce();
			return screen;
		}

		/// <summary>
		/// Two items bought from the cart: the answer to the first shows the purchase hint, the
		/// refusal of the second the server's error. A fast buy is refused while the money falls
		/// short and bought once the money notice covers it.
		/// </summary>
		[Fact]
		public void PurchaseAnswersShowTheSuccessAndTheRefusal()
		{
			Boot();
			new LocalPlayer("self", Gender.Male);
			// The shop's offers, as the role's selection sets them up, and the shop the cart is
			// opened from.
			Shop.Init(Template.Items<ShopItemTemplate>());
			UIControllerProvider.GetShop();
			ShopController2 cart = UIControllerProvider.GetShoppingCart();
			// What the cart's screen (a prefab, absent here) binds and, once up, fills.
			cart.SetShopDialog(new GameObject("dialog_shoppingCart").AddComponent<MBDlgBase>());
			cart.SetItemListView(new GameObject("list_item").AddComponent<UILinearListView>());
			cart.LoadCart(new[] { 19001, 19002 }, null, Gender.Male);
			cart.ReloadCart();
			// Its buy button.
			cart.StartRoutine();

			Assert.Equal(HandleResult.OK, HandOnTests.Receive(new ItemShopping_Re { gshop_idx = 19101 }));
			Assert.Equal(Config.Item<ShopWords>().hint_buy_success, Shown());
			HandOnTests.Receive(new ItemShopping_Re { retcode = 7, gshop_idx = 19102 });
			Assert.Equal(ErrorMessages.Instance().GetErrorMessage(7), Shown());

			// The fast buy of the first item, refused while the game coins fall short; bought, which
			// closes its dialog, once the money notice covers the price.
			UIFastBuyDlg fastBuy = Dialog<UIFastBuyDlg>(typeof(UILabel), "Label_qucikBuyTitle", "Label_coin_RGolden_value", "Label_coin_RBlue_value", "Label_coin_G_value",
				"Label_coinNeed_RGolden_value", "Label_coinNeed_RBlue_value", "Label_coinNeed_G_value", "ctrlgroup_quickBuyItem/ctrlgroup_itemInfo/Label_price",
				"ctrlgroup_quickBuyItem/ctrlgroup_itemInfo/Label_nameTag", typeof(UISprite), "ctrlgroup_quickBuyItem/Sprite_itemColor",
				"ctrlgroup_quickBuyItem/ctrlgroup_itemInfo/Checkmark", "ctrlgroup_quickBuyItem/ctrlgroup_itemInfo/Sprite_coinType", typeof(UITexture),
				"ctrlgroup_quickBuyItem/Texture", typeof(UIInput), "ctrlgroup_quickBuyItem/subdialog_changeNumber/Input", typeof(UIButton),
				"ctrlgroup_quickBuyItem/subdialog_changeNumber/Button_add", "ctrlgroup_quickBuyItem/subdialog_changeNumber/Button_minus");
			FastBuyController.OpenFastBuy(19001);
			UIControllerProvider.GetFastBuy().StartRoutine();
			Assert.Equal(Config.Item<ShopWords>().not_enough_money, Shown());
			Assert.True(fastBuy.IsShow());
			HandOnTests.Receive(new MoneyNotify { money = 100 });
			UIControllerProvider.GetFastBuy().StartRoutine();
			Assert.False(fastBuy.IsShow());
			FrameLoop.Reset();
		}

		/// <summary>
		/// The inventory asked for on entering the world fills the player's bag at the server's
		/// positions, past the worn slots; a use answered takes the used items off the stack, and a
		/// stack used up leaves the bag, as do the stacks the sale cart sold once the sale is answered.
		/// A stack's context menu lists its actions; its renew is refused while the money falls short
		/// and sent once the money notice covers it.
		/// </summary>
		[Fact]
		public void InventoryFillsTheBagAndAnsweredUsesTakeFromTheStack()
		{
			Boot();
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

				// The first stack's context menu lists its actions and the close entry.
				ItemBagController itemBag = UIControllerProvider.GetItemBag();
				UIDlgItemContextMenu menu = Dialog<UIDlgItemContextMenu>(typeof(UILabel), "Label_itemName", typeof(UILinearListView), "list_button");
				itemBag.OpenItemContextMenu(first);
				ItemBagMenuItemName names = Config.Item<ItemBagMenuItemName>();
				Assert.Equal(new[] { names.use, names.give, Config.Item<PlayerMenu>().Close },
					System.Linq.Enumerable.Select(menu.GetDlgItem<UIListView>("list_button"), row => ((ItemContextMenuController.ContextMenuEntry)row.GetItemData()).Text));
				// Its renew, with the role and the shop's offers the role's selection sets up: refused
				// while the game coins fall short; opened again once the money notice covers the
				// price, sent, which closes its dialog.
				new LocalPlayer("self", Gender.Male);
				Shop.Init(Template.Items<ShopItemTemplate>());
				ItemRenewController renewing = UIControllerProvider.GetRenew();
				UIItemRenewDlg renew = Dialog<UIItemRenewDlg>(typeof(UILabel), "Label_nameTag", "Label_money_value", "Label_moneyNeeded_value", typeof(UISprite), "Sprite_itemColor",
					"Sprite_moneyType", "Sprite_moneyNeededType", typeof(UICheckbox), "Checkbox_7days", "Checkbox_forever", typeof(UITexture), "Texture");
				itemBag.OpenRenewMenu(bag.GetItemAt(first));
				renewing.StartRoutine();
				Assert.Equal(Config.Item<ShopWords>().not_enough_money, Shown());
				Assert.True(renew.IsShow());
				HandOnTests.Receive(new MoneyNotify { money = 100 });
				itemBag.OpenRenewMenu(bag.GetItemAt(first));
				renewing.StartRoutine();
				Assert.False(renew.IsShow());

				HandOnTests.Receive(new ItemUse_Re { pos = first });
				HandOnTests.Receive(new ItemUseNotify { pos = first, id = 19001, count = 1 });
				Assert.Equal(2, bag.GetItemAt(first).Count);
				HandOnTests.Receive(new ItemUseNotify { pos = first + 1, id = 19002, count = 1 });
				Assert.Null(bag.GetItemAt(first + 1));
				Assert.Equal(2, bag.GetOccupiedCount());

				UIControllerProvider.GetItemBag().OpenItemSelect();
				UIControllerManager.GetUIController<ItemSelector>("UIItemSelectController").Confirm(new System.Collections.Generic.Dictionary<int, int> { { first, 2 }, { first + 2, 5 } }, 0);
				HandOnTests.Receive(new ItemMultiSell_Re());
				Assert.Equal(0, bag.GetOccupiedCount());
			}
			finally
			{
				bag.ClearAll();
				FrameLoop.Reset();
			}
		}
	}
}
