/*
 * Holds an ordered list of shop items with at most one item per ItemID and serves it in fixed-size
 * pages whose size subclasses set through CountPerPage. Adding, removing or clearing a ShopCart
 * also finishes the shopping-cart player guide.
 */
using System;
using System.Collections.Generic;
using Gameplay;

class MultipleItemsList : System.Collections.Generic.IEnumerable<ShopItem> 
{
	/// <summary>
	/// Mirrors the ItemIDs in _items, so Contains and the duplicate check in Add are hash lookups;
	/// Add ignores null items and ids already present.
	/// </summary>
	System.Collections.Generic.HashSet<int> _itemids = new HashSet<int>();
	System.Collections.Generic.List<ShopItem> _items = new List<ShopItem>();
	
	System.Collections.Generic.IEnumerator<ShopItem> System.Collections.Generic.IEnumerable<ShopItem>.GetEnumerator()
	{
		return _items.GetEnumerator();
	}
	
	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return _items.GetEnumerator();
	}

	public void Add(ShopItem item)
	{
		if (item == null || _itemids.Contains(item.ItemID))
		{
			return;
		}
		_items.Add(item);
		_itemids.Add(item.ItemID);
		if (this is ShopCart)
		{
			PlayerGuideManager2.GetInstance().FinishGuidesOfKind(PlayerGuideManager2.GuideStatusKind.ShoppingCart);
		}
	}

	public void Remove(ShopItem item)
	{
		if (item == null)
		{
			return;
		}
		_items.Remove(item);
		_itemids.Remove(item.ItemID);
		if (this is ShopCart)
		{
			PlayerGuideManager2.GetInstance().FinishGuidesOfKind(PlayerGuideManager2.GuideStatusKind.ShoppingCart);
		}
	}

	public void Remove(int itemID)
	{
		for (int i = 0; i < _items.Count; i++)
		{
			if (_items[i].ItemID == itemID)
			{
				Remove(_items[i]);
				// Steps back after a removal so that the element shifted into slot i is checked
				// too.
				i--;
			}
		}
	}

	public bool Contains(int itemID)
	{
		return _itemids.Contains(itemID);
	}
	
	/// <summary>
	/// Fills an array of CountPerPage slots with the items from page*CountPerPage onward, and slots
	/// past the end stay null. For example, with 3 per page and 7 items, page 2 holds item 6
	/// followed by two nulls.
	/// </summary>
	public ShopItem[] GetItemsAtPage(int page)
	{
		var ret = new ShopItem[CountPerPage];
		var pageStart = page * CountPerPage;
		var pageEnd = CountPerPage + pageStart;

		int j = 0;
		for (int i = 0; i < Count; i++)
		{
			if (i >= pageStart && i < pageEnd)
			{
				ret[j++] = _items[i];
			}
		}
		return ret;
	}
	
	public void Clear()
	{
		_items.Clear();
		_itemids.Clear();
		if (this is ShopCart)
		{
			PlayerGuideManager2.GetInstance().FinishGuidesOfKind(PlayerGuideManager2.GuideStatusKind.ShoppingCart);
		}
	}
	
	public int Count
	{
		get { return _items.Count; }
	}
		
	public virtual int CountPerPage
	{
		get { return 1; }
	}
	
	public int PageCount 
	{
		get
		{
			// Ceiling division: 7 items at 3 per page give (7 + 2) / 3 = 3 pages.
			return ((Count + CountPerPage - 1) / CountPerPage);
		}
	}
}
