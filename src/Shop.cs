/*
 * Builds the gender-specific shop catalogues from item templates and serves them as pages of eight
 * slots. Init runs once: it wraps each template, registers the item in a static id lookup and
 * offers it to the basic, lover, luxury and special shop of each gender, where _IsValid filters.
 * It then calls Sort and afterwards SetCacheShop on every shop, an order the caching needs because
 * it reads the Items and NewItems that Sort produces. The paging methods slice the per-rule groups
 * and cache each page array under a packed integer key.
 */
using System;
using System.Linq;
using Metadata;
using UnityEngine;

abstract class Shop : System.Collections.Generic.IEnumerable<ShopItem>
{
	/// <summary>
	/// Slots per page for every paging and search method here. Page counts are ceiling divisions by
	/// it, and the search walks level2 values from 1 up to one less than it.
	/// </summary>
	const int ShopIconCount = 8;
	protected Metadata.Gender _gender;
	/// <summary>
	/// Page arrays built by GetItemsAtPage(int), keyed by page number. Entries are never removed,
	/// so a page reflects Items as they stood when that page was first requested.
	/// </summary>
	System.Collections.Generic.Dictionary<uint, ShopItem[]> _pageCache = new System.Collections.Generic.Dictionary<uint, ShopItem[]>();
	/// <summary>
	/// Page caches for the new-item list and the two sub-shop levels, each keyed by the packed
	/// integer its paging method builds.
	/// </summary>
	System.Collections.Generic.Dictionary<uint, ShopItem[]> _pageNewCache = new System.Collections.Generic.Dictionary<uint, ShopItem[]>();
	System.Collections.Generic.Dictionary<uint, ShopItem[]> _pageSubCache1 = new System.Collections.Generic.Dictionary<uint, ShopItem[]>();
	System.Collections.Generic.Dictionary<uint, ShopItem[]> _pageSubCache2 = new System.Collections.Generic.Dictionary<uint, ShopItem[]>();
	/// <summary>
	/// Items grouped by _MakeInt(level2, rule) and by _MakeInt(level2, level3, rule), filled by
	/// _SetCacheShop; an item appears once per sort rule in each map.
	/// </summary>
	System.Collections.Generic.Dictionary<uint, System.Collections.Generic.List<ShopItem>> _subShop1 = new System.Collections.Generic.Dictionary<uint, System.Collections.Generic.List<ShopItem>>();
	System.Collections.Generic.Dictionary<uint, System.Collections.Generic.List<ShopItem>> _subShop2 = new System.Collections.Generic.Dictionary<uint, System.Collections.Generic.List<ShopItem>>();
	/// <summary>
	/// Hot and new items ordered per sort rule, read by the level2 == 0 view. Indexing a rule with
	/// no entry throws, so SetCacheShop must have run first.
	/// </summary>
	System.Collections.Generic.Dictionary<Gameplay.ShopSortRule, System.Collections.Generic.List<ShopItem>> _newShop = new System.Collections.Generic.Dictionary<Gameplay.ShopSortRule, System.Collections.Generic.List<ShopItem>>();
	
	
	protected Shop(Metadata.Gender gender)
	{
		Items = new System.Collections.Generic.List<ShopItem>();
		_gender = gender;
		NewItems = new System.Collections.Generic.List<ShopItem>();
	}

	System.Collections.Generic.IEnumerator<ShopItem> System.Collections.Generic.IEnumerable<ShopItem>.GetEnumerator()
	{
		return Items.GetEnumerator();
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return Items.GetEnumerator();
	}
	/// <summary>
	/// Every shop item created by Init, keyed by item id and shared by all shops; for a repeated id
	/// the first item is kept.
	/// </summary>
	static System.Collections.Generic.Dictionary<int, ShopItem> _items = new System.Collections.Generic.Dictionary<int, ShopItem>();
	/// <summary>
	/// Maps item colours to sprite names; filled once at the end of Init.
	/// </summary>
	public static System.Collections.Generic.Dictionary<UnityEngine.Color, string> mapFromColor2Sprite = new System.Collections.Generic.Dictionary<UnityEngine.Color, string>();
	static bool _init = false;
	public static void Init(System.Collections.Generic.IEnumerable<Metadata.ShopItemTemplate> all)
	{
		// The static flag turns repeat calls into no-ops. It also keeps the colour map from
		// receiving keys twice, which Dictionary.Add would reject with an exception.
		if (_init)
		{
			return;
		}
		_init = true;
		foreach (var item in all)
		{
			// A template that yields no shop item is skipped, so it reaches neither the lookup nor
			// any shop.
			var shopitem = ShopItem.CreateShopItem(item);
			if (shopitem == null)
			{
				continue;
			}
			if (!_items.ContainsKey(item.item_id))
			{
				_items.Add(item.item_id, shopitem);
			}
			else 
			{
				// A repeated id keeps the first item in the lookup and only logs the id, but the
				// repeat is still offered to every shop below.
				UnityEngine.Debug.Log(item.item_id);
			}
			
			// Records, once per gender, the shop id and item id of the first equipment at
			// equip_location 1. A template gender other than Female, Both included, counts toward
			// the boy values.
			if (ShopItem.GShopIDFaceGirl == -1 || ShopItem.GShopIDFaceBoy == -1) {
				var equip = shopitem as EquipShopItem;
				if (equip != null) {
					var id = equip.ItemID;
					var tmp = Metadata.Template.GetValue(id) as Metadata.EquipmentTemplate;
					if (tmp != null) {
						if (tmp.equip_location == 1) {
							if (tmp.gender == Gender.Female) {
								if (ShopItem.GShopIDFaceGirl == -1) {
									ShopItem.GShopIDFaceGirl = equip.GShopID;
									CharacterElement.FaceIDGirl = id;
								}
							} else if (ShopItem.GShopIDFaceBoy == -1) {
								ShopItem.GShopIDFaceBoy = equip.GShopID;
								CharacterElement.FaceIDBoy = id;
							}
						}
					}
				}		
			}
			// Each item is offered to all eight shops, and each shop's _IsValid decides whether to
			// keep it, so one item can appear in several shops.
			Instance<Gameplay.BasicShop>(Gender.Female).Add(shopitem);
			Instance<Gameplay.LoverShop>(Gender.Female).Add(shopitem);
			Instance<Gameplay.LuxuryShop>(Gender.Female).Add(shopitem);
			Instance<Gameplay.SpecialShop>(Gender.Female).Add(shopitem); //Baby
			
			Instance<Gameplay.BasicShop>(Gender.Male).Add(shopitem);
			Instance<Gameplay.LoverShop>(Gender.Male).Add(shopitem);
			Instance<Gameplay.LuxuryShop>(Gender.Male).Add(shopitem);
			Instance<Gameplay.SpecialShop>(Gender.Male).Add(shopitem); //Baby

		}
		
		// Sorting must finish before SetCacheShop because Sort fills NewItems and reorders Items,
		// which the caches copy.
		Instance<Gameplay.BasicShop>(Gender.Female).Sort();
		Instance<Gameplay.LoverShop>(Gender.Female).Sort();
		Instance<Gameplay.LuxuryShop>(Gender.Female).Sort();
		Instance<Gameplay.SpecialShop>(Gender.Female).Sort();
		
		Instance<Gameplay.BasicShop>(Gender.Male).Sort();
		Instance<Gameplay.LoverShop>(Gender.Male).Sort();
		Instance<Gameplay.LuxuryShop>(Gender.Male).Sort();
		Instance<Gameplay.SpecialShop>(Gender.Male).Sort();
		
		Instance<Gameplay.BasicShop>(Gender.Female).SetCacheShop();
		Instance<Gameplay.LoverShop>(Gender.Female).SetCacheShop();
		Instance<Gameplay.LuxuryShop>(Gender.Female).SetCacheShop();
		Instance<Gameplay.SpecialShop>(Gender.Female).SetCacheShop();
		
		Instance<Gameplay.BasicShop>(Gender.Male).SetCacheShop();
		Instance<Gameplay.LoverShop>(Gender.Male).SetCacheShop();
		Instance<Gameplay.LuxuryShop>(Gender.Male).SetCacheShop();
		Instance<Gameplay.SpecialShop>(Gender.Male).SetCacheShop();

        
        // Five RGB values are converted to colours and mapped to sprite names.
        int color = 0xFFFFFF;
		mapFromColor2Sprite.Add(App.Layout.ColorHelper.FromRgb(color), "common_itemColor_01");
		color = 0x00FF00;
		mapFromColor2Sprite.Add(App.Layout.ColorHelper.FromRgb(color), "common_itemColor_02");
		color = 0x3399CC;
		mapFromColor2Sprite.Add(App.Layout.ColorHelper.FromRgb(color), "common_itemColor_03");
		color = 0x9933CC;
		mapFromColor2Sprite.Add(App.Layout.ColorHelper.FromRgb(color), "common_itemColor_04");
		color = 0xFF9900;
		mapFromColor2Sprite.Add(App.Layout.ColorHelper.FromRgb(color), "common_itemColor_05");
		
	}

	/// <summary>
	/// Hidden items, items of the other gender and, in subclasses, items failing their extra checks
	/// are dropped without notice.
	/// </summary>
	public void Add(ShopItem item)
	{
		if (item == null || !_IsValid(item))
		{
			return;
		}
		Items.Add(item);
	}

	/// <summary>
	/// Reverses Items and then rebuilds the list as hot items, then new but not hot items, then the
	/// rest, with each group keeping the reversed order. Hot and new items are also appended to
	/// NewItems. For example, stored A(new), B(plain), C(hot) reverse to C, B, A and end as C, A,
	/// B, with NewItems holding C, A.
	/// </summary>
	public void Sort()
	{
		if (Items == null || Items.Count == 0)
		{
			return;
		}
		Items.Reverse();

		// 新品热卖品不重排
		var unsorted = new bool[Items.Count];
		int j = 0;
		for (j = 0; j < Items.Count; j++)
		{
			unsorted[j] = true;
		}

		var hots = new System.Collections.Generic.List<ShopItem>();
		var news = new System.Collections.Generic.List<ShopItem>();
		// j indexes unsorted in step with the foreach: it stays true for hot or new items and
		// becomes false for the rest, so the final pass picks out only the remaining items by
		// position.
		j = 0;
		foreach (var item in Items)
		{
			if (item.IsHot)
			{
				hots.Add(item);
			}
			else if (item.IsNew)
			{
				news.Add(item);
			}
			else
			{
				unsorted[j] = false;
			}
			j++;
		}
		var sorted = new System.Collections.Generic.List<ShopItem>();
		foreach (var item in hots)
		{
			NewItems.Add(item);
			sorted.Add(item);
		}
		foreach (var item in news)
		{
			NewItems.Add(item);
			sorted.Add(item);
		}
		j = 0;
		foreach (var item in Items)
		{
			if (!unsorted[j])
			{
				sorted.Add(item);
			}
			j++;
		}
		Items = sorted;
	}

	/// <summary>
	/// Builds five views (default, price high, price low, game coin first, bound currency first),
	/// each for Items into the sub-shop maps and for NewItems into _newShop. A second call throws
	/// because _newShop.Add rejects a rule already present.
	/// </summary>
	public void SetCacheShop()
	{
		// 默认
		_SetCacheShop(Items, Gameplay.ShopSortRule.Default);
		_newShop.Add(Gameplay.ShopSortRule.Default, NewItems);

		// 价格高
		var temp = new System.Collections.Generic.List<ShopItem>(Items);
		// Sorting works on copies so Items keeps its order. The default view stores the NewItems
		// list itself, not a copy.
		var sorter = new BubbleSort.SortComparison<ShopItem>(_SortPriceHigh);
		BubbleSort.Sort(temp, sorter);
		_SetCacheShop(temp, Gameplay.ShopSortRule.PriceHigh);
		// Clearing is harmless here because _SetCacheShop has already copied the items into the
		// group lists, and temp is then replaced by a new list.
		temp.Clear();

		temp = new System.Collections.Generic.List<ShopItem>(NewItems);
		BubbleSort.Sort(temp, sorter);
		_newShop.Add(Gameplay.ShopSortRule.PriceHigh, temp);

		// 价格低
        var tempLow = new System.Collections.Generic.List<ShopItem>(Items);
        sorter = new BubbleSort.SortComparison<ShopItem>(_SortPriceLow);
		BubbleSort.Sort(tempLow, sorter);
		_SetCacheShop(tempLow, Gameplay.ShopSortRule.PriceLow);
		tempLow.Clear();
		
		tempLow = new System.Collections.Generic.List<ShopItem>(NewItems);
		BubbleSort.Sort(tempLow, sorter);
		_newShop.Add(Gameplay.ShopSortRule.PriceLow, tempLow);

		// 游戏币	
		var tempGC = new System.Collections.Generic.List<ShopItem>(Items);
		// The game coin and bound currency views only move one currency to the front and keep the
		// incoming order within each group.
		_SortGameCoin(tempGC);
		_SetCacheShop(tempGC, Gameplay.ShopSortRule.GameCoinFirst);
		tempGC.Clear();
		
		tempGC = new System.Collections.Generic.List<ShopItem>(NewItems);
		_SortGameCoin(tempGC);
		_newShop.Add(Gameplay.ShopSortRule.GameCoinFirst, tempGC);

		// 绑钻
		var tempBD = new System.Collections.Generic.List<ShopItem>(Items);
		_SortBindR(tempBD);
		_SetCacheShop(tempBD, Gameplay.ShopSortRule.BindRFirst);
		tempBD.Clear();
		
		tempBD = new System.Collections.Generic.List<ShopItem>(NewItems);
		_SortBindR(tempBD);
		_newShop.Add(Gameplay.ShopSortRule.BindRFirst, tempBD);
    }

	/// <summary>
	/// Appends each item, in the given order, to its level2 group and its level2+level3 group for
	/// this rule, creating a group on first use. The list order therefore sets the order inside
	/// each group.
	/// </summary>
	void _SetCacheShop(System.Collections.Generic.List<ShopItem> items, Gameplay.ShopSortRule rule)
	{
		foreach (var item in items)
		{
			var key = _MakeInt(item.Level2, rule);
			System.Collections.Generic.List<ShopItem> subShop;
			_subShop1.TryGetValue(key, out subShop);
			if (subShop == null)
			{
				subShop = new System.Collections.Generic.List<ShopItem>();
				_subShop1.Add(key, subShop);
			}
			subShop.Add(item);
			key = _MakeInt(item.Level2, item.Level3, rule);
			System.Collections.Generic.List<ShopItem> subShop2;
			_subShop2.TryGetValue(key, out subShop2);
			if (subShop2 == null)
			{
				subShop2 = new System.Collections.Generic.List<ShopItem>();
				_subShop2.Add(key, subShop2);
			}
			subShop2.Add(item);
		}
	}

	/// <summary>
	/// Compares by currency first and then by price. RAll is treated as Invalid. Within one
	/// currency, Invalid compares Price1, RBinding compares Price2 and any other currency Price3,
	/// returning item2 minus item1: prices 100 and 250 give 150. Different currencies return the
	/// difference of their enum values.
	/// </summary>
	static int _SortPriceHigh(ShopItem item1, ShopItem item2)
	{
		var mt1 = item1.MoneyType;
		var mt2 = item2.MoneyType;
		mt1 = mt1 == Metadata.MoneyType.RAll ? Metadata.MoneyType.Invalid : mt1;
		mt2 = mt2 == Metadata.MoneyType.RAll ? Metadata.MoneyType.Invalid : mt2;
		if (mt1 == mt2)
		{
			if (mt1 == Metadata.MoneyType.Invalid || mt1 == Metadata.MoneyType.RAll)
			{
				return item2.Price1 - item1.Price1;
			}
			else if (mt1 == Metadata.MoneyType.RBinding)
			{
				return item2.Price2 - item1.Price2;
			}
			else
			{
				return item2.Price3 - item1.Price3;
			}
		}
		return (int)mt1 - (int)mt2;
	}

	/// <summary>
	/// Mirrors _SortPriceHigh with both differences reversed: within a currency it returns item1
	/// minus item2 on the same price field, and across currencies mt2 minus mt1.
	/// </summary>
	static int _SortPriceLow(ShopItem item1, ShopItem item2)
	{
		var mt1 = item1.MoneyType;
		var mt2 = item2.MoneyType;
		mt1 = mt1 == Metadata.MoneyType.RAll ? Metadata.MoneyType.Invalid : mt1;
		mt2 = mt2 == Metadata.MoneyType.RAll ? Metadata.MoneyType.Invalid : mt2;
		if (mt1 == mt2)
		{
			if (mt1 == Metadata.MoneyType.Invalid || mt1 == Metadata.MoneyType.RAll)
			{
				return item1.Price1 - item2.Price1;
			}
			else if (mt1 == Metadata.MoneyType.RBinding)
			{
				return item1.Price2 - item2.Price2;
			}
			else
			{
				return item1.Price3 - item2.Price3;
			}
		}
		return (int)mt2 - (int)mt1;
	}

	/// <summary>
	/// Partitions in place with GameCoin items first, then the rest, each keeping its incoming
	/// order.
	/// </summary>
	static void _SortGameCoin(System.Collections.Generic.List<ShopItem> items)
	{
		var sortedItems = new System.Collections.Generic.List<ShopItem>();
		var others = new System.Collections.Generic.List<ShopItem>();
		foreach (var item in items)
		{
			if (item.MoneyType == Metadata.MoneyType.GameCoin)
			{
				sortedItems.Add(item);
			}
			else 
			{
				others.Add(item);
			}
		}
		items.Clear();
		items.AddRange(sortedItems);
		items.AddRange(others);
	}

	/// <summary>
	/// Same in-place partition for RBinding; RAll items stay with the rest.
	/// </summary>
	static void _SortBindR(System.Collections.Generic.List<ShopItem> items)
	{
		var sortedItems = new System.Collections.Generic.List<ShopItem>();
		var others = new System.Collections.Generic.List<ShopItem>();
		foreach (var item in items)
		{
			if (item.MoneyType == Metadata.MoneyType.RBinding)
			{
				sortedItems.Add(item);
			}
			else 
			{
				others.Add(item);
			}
		}
		items.Clear();
		items.AddRange(sortedItems);
		items.AddRange(others);
	}

	/// <summary>
	/// Maps a tab index to a shop type: 0 common, 1 lover, 2 luxury, 3 baby, -1 all, and any other
	/// index returns null. All has no case of its own below, so it resolves to the basic shop.
	/// </summary>
	static public Shop GetShop(int index, Metadata.Gender gender)
	{
		if (index == 0)
		{
			return GetShop(ShopType.Common, gender);
		}
		else if (index == 1)
		{
			return GetShop(ShopType.Lover, gender);
		}
		else if (index == 2)
		{
			return GetShop(ShopType.Luxury, gender);
		}
		else if (index == 3)
		{
			return GetShop(ShopType.Baby, gender);
		}
		else if (index == -1)
		{
			return GetShop(ShopType.All, gender);
		}
		else 
		{
			return null;
		}
	}
	
	static public Shop GetShop(Metadata.ShopType type, Metadata.Gender gender)
	{
		// Invalid, and any type not listed below such as All, falls back to the basic shop; only
		// Invalid logs.
		if (type == ShopType.Invalid)
		{
			UnityEngine.Debug.Log("Invalid Shop");
			return Shop.Instance<Gameplay.BasicShop>(gender);
		}
		switch (type)
		{
		case ShopType.Common:
			return Shop.Instance<Gameplay.BasicShop>(gender);
		case ShopType.Luxury:
			return Shop.Instance<Gameplay.LuxuryShop>(gender);
		case ShopType.Lover:
			return Shop.Instance<Gameplay.LoverShop>(gender);
		case ShopType.Baby:
			return Shop.Instance<Gameplay.SpecialShop>(gender);	
		default:
			return Shop.Instance<Gameplay.BasicShop>(gender);	
		}
	}

	/// <summary>
	/// Slices Items into eight-slot pages and leaves unused slots null. With 10 items, page 1 holds
	/// items 8 and 9 followed by six nulls, and page 2 is all nulls and is cached like any other
	/// page.
	/// </summary>
	public ShopItem[] GetItemsAtPage(int page)
	{
		ShopItem[] ret;
		_pageCache.TryGetValue((uint)page, out ret);
		if (ret != null)
		{
			return ret;
		}
		ret = new ShopItem[ShopIconCount];
		var pageStart = page * ShopIconCount;
		var pageEnd = pageStart + ShopIconCount;
		int j = 0;
		for (int i = pageStart; i < Count && i < pageEnd; i++)
		{
			ret[j++] = Items[i];
		}
		_pageCache.Add((uint)page, ret);
		return ret;
	}
	
	/// <summary>
	/// Static shortcut that resolves the shop through GetShop(ShopType, gender) and pages it by
	/// category and rule.
	/// </summary>
	public static ShopItem[] GetItemsAtPage(int page, ushort level2, ushort level3, Gameplay.ShopSortRule rule, Metadata.ShopType shopType, 
	                                         Metadata.Gender gender)
	{
		var ret = Shop.GetShop(shopType, gender).GetItemsAtPage(page, level2, level3, rule);
		return ret;
	}
	
	/// <summary>
	/// Counts items whose Name contains the text, using String.Contains ordinal case-sensitive
	/// matching, in the Default-rule level2 groups 1 to 7. It returns pages by ceiling division, so
	/// 9 matches give (9 + 7) / 8 = 2. Items under level2 0 or 8 and above are not searched.
	/// </summary>
	public int GetSearchPageCount(string text)
	{
		if (text.IsNullOrEmpty())
		{
			return 0;
		}
		int items = 0;
		//遍历所有的子店铺(1级子店铺)
		for (int i = 1; i < ShopIconCount; i++)
		{
			System.Collections.Generic.List<ShopItem> subShop1;
			_subShop1.TryGetValue(_MakeInt((ushort)i, Gameplay.ShopSortRule.Default), out subShop1);
			if (subShop1 == null)
			{
				continue;
			}
			
			foreach (var item in subShop1)
			{
				if (item == null)
				{
					continue;
				}
				if (item.Name.Contains(text))
				{
					items++;
				}
			}
		}
		return (items + ShopIconCount - 1) / ShopIconCount;
	}

	/// <summary>
	/// Walks the same groups in the same order as GetSearchPageCount. y counts matches so far, and
	/// only matches with y in [page*8, page*8+8) are stored, so page 1 takes matches 8 to 15. It
	/// returns once a match past the page appears or all eight slots are full.
	/// </summary>
	public ShopItem[] SearchAtPage(int page, string text)
	{
		var ret = new ShopItem[ShopIconCount];
		if (text.IsNullOrEmpty())
		{
			return ret;
		}
		
		int j = 0;
		int y = 0;
		
		var pageStart = page * ShopIconCount;
		var pageEnd = pageStart + ShopIconCount;

		//遍历所有的子店铺(1级子店铺)
		for (int i = 1; i < ShopIconCount; i++)
		{
			System.Collections.Generic.List<ShopItem> subShop1;
			_subShop1.TryGetValue(_MakeInt((ushort)i, Gameplay.ShopSortRule.Default), out subShop1);
			if (subShop1 == null)
			{
				continue;
			}
			foreach (var item in subShop1)
			{
				if (item == null)
				{
					continue;
				}
				if (item.Name.Contains(text))
				{
					if (y >= pageStart && y < pageEnd) 
					{
						ret[j++] = item;
					}
					else if (y >= pageEnd ) 
					{
						return ret;
					}
					y++;
				}
				if (j >= ShopIconCount )
				{
					return ret;
				}
		    }
		}
		return ret;
		
	}

	/// <summary>
	/// level2 0 selects the hot and new list. Otherwise, level3 0xFF means the whole level2 group
	/// and any other level3 selects the level2+level3 group.
	/// </summary>
	public ShopItem[] GetItemsAtPage(int page, ushort level2, ushort level3, Gameplay.ShopSortRule rule)
	{
		if (level2 == 0)
		{
			return GetNewItemsAtPage(page, rule);
		}
		else
		{
			return level3 == 0xFF ? _GetItemsAtPageInSubShop1(page, level2, rule) : _GetItemsAtPageInSubShop2(page, level2, level3, rule);
		}
	}
	
	/// <summary>
	/// The page number fills the level2 position of the key, so each page and rule pair gets its
	/// own cached array.
	/// </summary>
	public ShopItem[] GetNewItemsAtPage(int page, Gameplay.ShopSortRule rule)
	{
		ShopItem[] ret;
		var key = _MakeInt((ushort)page, rule);
		_pageNewCache.TryGetValue(key, out ret);
		if (ret != null)
		{
			return ret;
		}
		ret = new ShopItem[ShopIconCount];
		var pageStart = page * ShopIconCount;
		var pageEnd = pageStart + ShopIconCount;
		int j = 0;
		for (int i = pageStart; i < _newShop[rule].Count && i < pageEnd; i++)
		{
			ret[j++] = _newShop[rule][i];
		}
		_pageNewCache.Add(key, ret);
		return ret;
	}

	private ShopItem[] _GetItemsAtPageInSubShop1(int page, ushort level2, Gameplay.ShopSortRule rule)
	{
		// Packs rule into the low bits, level2 from bit 4 and page from bit 12: rule value 1,
		// level2 3 and page 2 give 0x1 | 0x30 | 0x2000 = 0x2031.
		var key = (uint)rule | (uint)level2 << 4 | (uint)(page << 12);
		ShopItem[] ret;
		_pageSubCache1.TryGetValue(key, out ret);
		if (ret != null)
		{
			return ret;
		}
		ret = new ShopItem[ShopIconCount];
		// The array is cached before it is filled, and the loop below fills that same array, so
		// the cached entry ends up complete. When no group exists, the cached array stays all null
		// and a separate all-null array is returned.
		_pageSubCache1.Add(key, ret);
		var subShop = GetSubShop1(level2, rule);
		if (subShop == null)
		{
			return new ShopItem[ShopIconCount];
		}
		var pageStart = page * ShopIconCount;
		var pageEnd = pageStart + ShopIconCount;
		int j = 0;
		for (int i = pageStart; i < subShop.Count && i < pageEnd; i++)
		{
			ret[j++] = subShop[i];
		}
		return ret;
	}

	private ShopItem[] _GetItemsAtPageInSubShop2(int page, ushort level2, ushort level3, Gameplay.ShopSortRule rule)
	{
		// Same packing as the level2 pages with level3 added from bit 8: rule value 1, level2 3,
		// level3 5 and page 2 give 0x2531.
		var key = (uint)rule | (uint)level2 << 4 | (uint)level3 << 8 | (uint)(page << 12);
		ShopItem[] ret;
		_pageSubCache2.TryGetValue(key, out ret);
		if (ret != null)
		{
			return ret;
		}
		ret = new ShopItem[ShopIconCount];
		_pageSubCache2.Add(key, ret);
		var subShop = GetSubShop2(level2, level3, rule);
		if (subShop == null)
		{
			return new ShopItem[ShopIconCount];
		}
		var pageStart = page * ShopIconCount;
		var pageEnd = pageStart + ShopIconCount;
		int j = 0;
		for (int i = pageStart; i < subShop.Count && i < pageEnd; i++)
		{
			ret[j++] = subShop[i];
		}
		return ret;
	}
	
	/// <summary>
	/// Returns the stored group list itself, or null when no item has that level2 under the rule.
	/// level2 is truncated to 16 bits for the key.
	/// </summary>
	public System.Collections.Generic.List<ShopItem> GetSubShop1(uint level2, Gameplay.ShopSortRule rule)
	{
		System.Collections.Generic.List<ShopItem> subShop;
		_subShop1.TryGetValue(_MakeInt((ushort)level2, rule), out subShop);
		return subShop;
	}
	
	/// <summary>
	/// Ceiling division by the page size: 17 items give (17 + 7) / 8 = 3 pages, and 0 items give 0.
	/// </summary>
	public int GetPageCount(uint level2, uint level3, Gameplay.ShopSortRule rule)
	{
		int items = GetItemCount(level2, level3, rule);
		return (items + ShopIconCount - 1) / ShopIconCount;
	}
	
	/// <summary>
	/// Uses the same level2 and level3 selection as GetItemsAtPage, so counts and pages agree for a
	/// given category and rule.
	/// </summary>
	public int GetItemCount(uint level2, uint level3, Gameplay.ShopSortRule rule)
	{
		if (level2 != 0)
		{
			if (level3 == 0xFF)
			{
				return GetSubShop1ItemCount(level2, rule);
			}
			else
			{
				return GetSubShop2ItemCount(level2, level3, rule);
			}
		}
		return _newShop[rule].Count;
	}

	public int GetSubShop1ItemCount(uint level2, Gameplay.ShopSortRule rule)
	{
		var subShop = GetSubShop1(level2, rule);
		if (subShop == null)
		{
			return 0;
		}
		return subShop.Count;
	}

	public System.Collections.Generic.List<ShopItem> GetSubShop2(uint level2, uint level3, Gameplay.ShopSortRule rule)
	{
		System.Collections.Generic.List<ShopItem> subShop2;
		_subShop2.TryGetValue(_MakeInt((ushort)level2, (ushort)level3, rule), out subShop2);
		return subShop2;
	}

	public int GetSubShop2ItemCount(uint level2, uint level3, Gameplay.ShopSortRule rule)
	{
		var subShop2 = GetSubShop2(level2, level3, rule);
		if (subShop2 == null)
		{
			return 0;
		}
		return subShop2.Count;
	}

	/// <summary>
	/// Packs the rule into the low byte and level2 into the next byte: level2 3 with rule value 2
	/// gives 0x0302.
	/// </summary>
	static uint _MakeInt(ushort level2, Gameplay.ShopSortRule rule)
	{
		return (uint)rule | (((uint)level2) << 8);
	}
	
	/// <summary>
	/// Adds level3 in the third byte: level2 3, level3 5 and rule value 2 give 0x050302.
	/// </summary>
	static uint _MakeInt(ushort level2, ushort level3, Gameplay.ShopSortRule rule)
	{
		return (uint)rule | (((uint)level2) << 8) | (((uint)level3) << 16);
	}

	/// <summary>
	/// Keeps an item when its gender matches the shop's or is Both and it is not hidden; subclasses
	/// add their own condition on top.
	/// </summary>
	virtual protected bool _IsValid(ShopItem item)
	{
		if (_gender == item.Gender || item.Gender == Gender.Both)
		{
			if (item.IsHide == false)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Looks up the static id map filled by Init, returning null for unknown ids or before Init has
	/// run.
	/// </summary>
	public static ShopItem FindItemInShop(int itemid)
	{
		ShopItem ret = null;
		_items.TryGetValue(itemid, out ret);
		return ret;
	}

	/// <summary>
	/// Dispatches on T to the matching per-gender accessor. Any other T falls to the basic shop,
	/// and the as-cast yields null when that shop is not a T.
	/// </summary>
	public static T Instance<T>(Gender gender) where T  :  Shop
	{
		var t = typeof(T);
		if (t == typeof(Gameplay.LoverShop))
			return Gameplay.LoverShop.GetInstance(gender) as T;
		if (t == typeof(Gameplay.LuxuryShop))
			return Gameplay.LuxuryShop.GetInstance(gender) as T;
		if (t == typeof(Gameplay.SpecialShop))
			return Gameplay.SpecialShop.ForGender(gender) as T;
		return Gameplay.BasicShop.ForGender(gender) as T;
	}

	public System.Collections.Generic.List<ShopItem> Items { get; set; }

	public int Count
	{
		get
		{
			// Reports zero when Items is null, the same case Sort treats as empty.
			if (Items == null)
			{
				return 0;
			}
			return Items.Count;
		}
	}

	public bool HasNewItem
	{
		get
		{
			// NewItems is filled by Sort, so this stays false until Init has sorted the shop.
			return (0 != NewItems.Count);
		}
	}

	public int NewCount
	{
		get
		{
			return NewItems.Count;
		}
	}

	public System.Collections.Generic.List<ShopItem> NewItems { get; set; }

}
