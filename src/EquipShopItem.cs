/*
 * Turns an equipment template into a shop item that is priced by tier, packed into a shopping
 * request, and tried on a preview character. Selecting it adds the item to the preview and
 * deselecting it takes the item off. Either way, default equipment chosen by shop mode and gender
 * is reapplied, and the CoShow coroutine starts with the displays that changed. A static counter
 * shared by every instance forces a garbage collection on every sixth selection change.
 */
using System;
using System.Collections.Generic;

using Metadata;
using ListItems;
using Gameplay;
using App.Layout;
using UnityEngine;

class EquipShopItem : ShopItem
{
	static int GC_COUNT = 0;

	public EquipShopItem(Metadata.ShopItemTemplate item, Metadata.EquipmentTemplate tmp)
		: base(item, tmp)
	{
		if (tmp == null)
		{
			return;
		}
		RemoveWhenUse = true;
		ItemType = Metadata.ItemType.IT_EQUIP;
	}
	
	public override Gameplay.MoneyCost ComputeMoney(int index)
	{
		var ret = new Gameplay.MoneyCost();
		
		var rate = 1f;
		// Index 0 picks Price3, 1 picks Price2 and 2 picks Price1, and any other index throws
		// IndexOutOfRangeException. The rate of 1 leaves the price unchanged, so a Price2 of 120
		// at index 1 gives 120.
		int[] prices = { Price3, Price2, Price1 };
		ret.Price = (int)(prices[index] * rate);
		ret.GiftMoneyType = Metadata.MoneyType.R;
		
		var giftAmount = 0;
		ret.GiftAmount = giftAmount;
		ret.BindMoneyType = Metadata.MoneyType.R;
		
		// The pay currency is R for Invalid, RBinding for RBinding or RAll, and GameCoin for every
		// other money type.
		if (MoneyType == Metadata.MoneyType.Invalid)
		{
			ret.PayMoneyType = Metadata.MoneyType.R;
		}
		else if (MoneyType == Metadata.MoneyType.RBinding || MoneyType == Metadata.MoneyType.RAll)
		{
			ret.PayMoneyType = Metadata.MoneyType.RBinding;
		}
		else
		{
			ret.PayMoneyType = Metadata.MoneyType.GameCoin;
		}
		return ret;
	}
	
	public override LANRAREL.Rpcdata.ShoppingDetail PackShoppingDetail(int timeslot)
	{
		// The content is a newly constructed GEquipContent marshalled into the stream. The time
		// slot is narrowed to sbyte, so values outside -128 to 127 wrap.
		LANRAREL.Rpcdata.GEquipContent content = new LANRAREL.Rpcdata.GEquipContent();
		LANRAREL.Common.OctetsStream os = new LANRAREL.Common.OctetsStream();
		os.marshal(content);
		return new LANRAREL.Rpcdata.ShoppingDetail()
			{
				id = ItemID,
				index = GShopID,
				count = ShoppingCount,
				content = os,
				slot = (sbyte)timeslot
			};
	}
	
	/// <summary>
	/// Two items match when both are equipment items with the same ItemID; prices and other fields
	/// are not compared.
	/// </summary>
	public override bool Compare(ShopItem tmp)
	{
		var other = tmp as EquipShopItem;
		if (other == null)
		{
			return false;
		}
		if (ItemID != other.ItemID)
		{
			return false;
		}
		return true;
	}

	public int Index { get; set; }

	public override void OnSelected(CharacterPresenter demoPlayer, bool selected)
	{
		if (demoPlayer == null)
			return;
		
		var heroDisplays = new List<ItemDisplay>();
		
		if (selected)
		{
			// The item is added only when the preview does not already wear it, and the displays
			// of anything added are collected for CoShow.
			var exist = demoPlayer.Character().FindItemById(ItemID) as CharacterElement;
			if (exist == null)
			{
				heroDisplays.AddRange(demoPlayer.Character().AddItemByIdReplacing(ItemID));
			}
			
			ShopController ui = UIControllerManager.GetUIController<ShopController>("UIShopController");
			// shopMode 1 is the baby shop. Otherwise, a preview of the local player's gender first
			// copies the player's current gear and then gets default equipment, while the other
			// gender gets plain gender defaults.
			if (ui.shopMode != 1) { //非宝宝
				if (ui.GetGender() == LocalPlayer.GetInstance().CurrentGender())
				{
					demoPlayer.Character().CopyItemsFrom(LocalPlayer.GetInstance().ActiveController());
					DefaultEquips.ApplyDefaultEquips(demoPlayer.Character());
				}
				else 
				{
					if (demoPlayer.Character().CharacterGender() == Metadata.Gender.Female)
					{
						DefaultEquips.ApplyFemaleDefaults(demoPlayer.Character());
					}
					else 
					{
						DefaultEquips.ApplyMaleDefaults(demoPlayer.Character());
					}
				}
			} else { //宝宝
				UnityEngine.Debug.Log("~~~~~~~~~~~~~~~~~BabyShopItem Selected");
				if (demoPlayer.Character().CharacterGender() == Metadata.Gender.Female)
				{
					DefaultEquips.ApplyBabyGirlDefaults(demoPlayer.Character());
				}
				else 
				{
					DefaultEquips.ApplyBabyBoyDefaults(demoPlayer.Character());
				}
			}
			Game.StartCoroutine(CoShow(demoPlayer, this, heroDisplays));
			
		}
		else 
		{
			var charElement = demoPlayer.Character().FindItemById(ItemID) as CharacterElement;
			if (charElement != null)
			{
				// The item is taken from the slot it occupies. When the preview does not wear it,
				// nothing is removed and no defaults are reapplied, though CoShow still runs.
				var item = demoPlayer.Character().TakeItemAt(charElement.Pos);
				if (item != null)
				{
					heroDisplays.Add(item);
				}
	
				ShopController ui = UIControllerManager.GetUIController<ShopController>("UIShopController");
				if (ui.shopMode != 1) { //非宝宝
					if (UIControllerManager.GetUIController<ShopController>("UIShopController").GetGender() == LocalPlayer.GetInstance().CurrentGender())
					{
						demoPlayer.Character().CopyItemsFrom(LocalPlayer.GetInstance().ActiveController());
						DefaultEquips.ApplyDefaultEquips(demoPlayer.Character());
					}
					else 
					{
						if (demoPlayer.Character().CharacterGender() == Metadata.Gender.Female)
						{
							DefaultEquips.ApplyFemaleDefaults(demoPlayer.Character());
						}
						else 
						{
							DefaultEquips.ApplyMaleDefaults(demoPlayer.Character());
						}
					}
				} else { //宝宝
					UnityEngine.Debug.Log("~~~~~~~~~~~~~~~~~BabyShopItem unSelected");
					if (demoPlayer.Character().CharacterGender() == Metadata.Gender.Female)
					{
						DefaultEquips.ApplyBabyGirlDefaults(demoPlayer.Character());
					}
					else 
					{
						DefaultEquips.ApplyBabyBoyDefaults(demoPlayer.Character());
					}
				}
			}
			Game.StartCoroutine(CoShow(demoPlayer, this, heroDisplays));
		}
		
		// The counter is shared across all instances. Calls one to five only count up, and the
		// sixth resets it to 0 and collects garbage.
		GC_COUNT++;
		if (GC_COUNT > 5)
		{
			GC_COUNT = 0;
			Game.CollectGarbage();
		}
    }
}
