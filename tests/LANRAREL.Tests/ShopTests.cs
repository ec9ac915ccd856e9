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
		/// Two items bought from the cart: the answer to the first shows the purchase hint, the
		/// refusal of the second the server's error.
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
			FrameLoop.Reset();
		}

		/// <summary>
		/// The inventory asked for on entering the world fills the player's bag at the server's
		/// positions, past the worn slots; a use answered takes the used items off the stack, and a
		/// stack used up leaves the bag, as do the stacks the sale cart sold once the sale is answered.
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
