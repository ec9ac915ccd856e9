/*
 * Keeps a fixed-size array of item slots for one bag, split by an offset: slots below it hold worn
 * items and slots from it upward hold the bag's own items, so the capacity is always the requested
 * size plus that offset. SetItem and SetItemCount keep the occupied count and the static slot
 * events in step, and the server reply handlers route item changes through them. Most queries scan
 * the whole array, keep the non-null bag items, filter them and sort them with one shared
 * comparer, and the paging helpers cut the result into pages of PageSize. ResetSlots must run
 * before any slot access, as Slots starts out null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANRAREL.Rpcdata;
using Gameplay;
using Object = UnityEngine.Object;

namespace ActivityControllers
{
	public class ItemInventory
	{
		/// <summary>
		/// Items per page; every page count rounds up with it, so 17 matches make (17 + 8 - 1) / 8
		/// = 3 pages.
		/// </summary>
		public const int PageSize = 8;
		
		/// <summary>
		/// Indexed by slot position, with null entries as empty slots; the array itself is null
		/// until ResetSlots runs, and positions below GetOffset() hold worn items.
		/// </summary>
		protected IvtrItem[] Slots;
		
		/// <summary>
		/// The four slot events are static, so every inventory instance, the baby bag included,
		/// raises the same handlers; each passes the slot index and the item's isBabyItem value.
		/// </summary>
		public static SlotChangedHandler OnCountChanged;
		public static SlotChangedHandler OnSlotAdded;
		public static SlotChangedHandler OnSlotRemoved;
		public static SlotChangedHandler OnSlotStacked;
		
		public delegate void SlotChangedHandler(int slotIndex, int babyFlag);
		
		/// <summary>
		/// Total slot count including the worn slots below the offset; ResetSlots, RebaseSlots and
		/// ExpandCapacity each set it and then size Slots to match it.
		/// </summary>
		private int m_nCapacity;
		/// <summary>
		/// Occupied bag slots, read by GetPageTotal.
		/// </summary>
		private int m_nSize;
		/// <summary>
		/// Backs GetOffset and SetOffset: the number of leading slots kept for worn items.
		/// </summary>
		private int m_nBabyCapacity;
		
		Dictionary<int, int> m_typeCountDic = new Dictionary<int, int>();
		
		public ItemInventory()
		{
		}
		
		/// <summary>
		/// Shared by every sorted query, so all lists and pages come out in the same order.
		/// </summary>
		private static CreateDateComparer itemComparer = new CreateDateComparer();
		
		#region item method
		//初始化容器体积
		public void ResetSlots(int capacity)
		{
			UnityEngine.Debug.Log("inventory: " + capacity);
			// Capacity grows by the offset so the requested number of bag slots stays free after
			// the worn slots. The old array is dropped but the occupied count is left as it was,
			// so callers reset it first, as Fill does through ClearAll.
			this.SetCapacity(capacity + this.GetOffset());

			Slots = new IvtrItem[this.GetCapacity()];
		}
		
		//添加物品到第index格
		public void SetItem(int slotIndex, IvtrItem item)
		{
			// An index at or past capacity is ignored; slotIndex must not be negative.
			if (slotIndex >= this.GetCapacity())
			{
				return;
			}
			//变化格子数
			if (slotIndex >= this.GetOffset())
			{
				// The occupied count moves only for bag slots (index at or above the offset) and
				// only when a slot turns from empty to full or back; stacking onto a full slot
				// leaves it alone.
				if (Slots[slotIndex] == null && item != null)
				{
					this.SetOccupiedCount(this.GetOccupiedCount() + 1);
				}
				else if (Slots[slotIndex] != null && item == null)
				{
					this.SetOccupiedCount(this.GetOccupiedCount() - 1);
				}
			}
			if (item != null)
			{
				// The position is written to the incoming item even when it is then merged into an
				// existing stack and not stored.
				item.PosInInventory = slotIndex;
				if (Slots[slotIndex] == null)
				{ 
					Slots[slotIndex] = item;
					// Every fill or emptying of a slot completes the item-in-bag guide step.
					PlayerGuideManager2.GetInstance().FinishGuidesOfKind(PlayerGuideManager2.GuideStatusKind.ItemInBag);
					if (OnSlotAdded != null)
					{
						OnSlotAdded(slotIndex, Slots[slotIndex].isBabyItem);
					}
				}
				else
				{
					// Same type: the incoming count is added to the stored item, e.g. 3 stored
					// plus 4 incoming gives 7, and the incoming object is not kept; OnCountChanged
					// fires before OnSlotStacked.
					if (Slots[slotIndex].Type == item.Type)
					{
						Slots[slotIndex].Count += item.Count;
						if (OnCountChanged != null)
						{
							OnCountChanged(slotIndex, Slots[slotIndex].isBabyItem);
						}
						if (OnSlotStacked != null)
						{
							OnSlotStacked(slotIndex, Slots[slotIndex].isBabyItem);
						}
						
						// Going over the item's Capacity is only logged; the count stays above it.
						if (Slots[slotIndex].Count > item.Capacity)
						{
							Debug.Log("Inventory capacity been reached.");
						}
					}
					else					
					{
						// A different type leaves the slot and the occupied count as they were.
						Debug.Log("Different items should not be placed in the same slot.");
					}
				}
			}
			else
			{					
				// Removal: the count is zeroed and OnSlotRemoved fires while the item is still in
				// the slot, so handlers can read it, and only then is the slot cleared. The slot
				// must hold an item here.
				Slots[slotIndex].Count = 0;
				if (OnSlotRemoved != null)
				{
					OnSlotRemoved(slotIndex, Slots[slotIndex].isBabyItem);
				}				
				Slots[slotIndex] = null;
				PlayerGuideManager2.GetInstance().FinishGuidesOfKind(PlayerGuideManager2.GuideStatusKind.ItemInBag);
			}
		}
		
		/// <summary>
		/// Sets an absolute count, not a delta: exactly 0 empties the slot, any other value keeps
		/// the item and fires OnCountChanged, and an empty slot is ignored. OnItemUseNotified and
		/// OnItemsSold pass the old count minus the amount taken.
		/// </summary>
		public void SetItemCount(int slotIndex, int count)
		{
			IvtrItem currentItem = Slots[slotIndex];
			if (currentItem == null)
			{
				return;
			}
			
			currentItem.Count = count;
			if (currentItem.Count == 0)
			{
				if (OnSlotRemoved != null)
				{
					OnSlotRemoved(slotIndex, currentItem.isBabyItem);
				}
				Slots[slotIndex] = null;
				// The occupied count drops by one here for any slot index.
				this.SetOccupiedCount(this.GetOccupiedCount() - 1);
				PlayerGuideManager2.GetInstance().FinishGuidesOfKind(PlayerGuideManager2.GuideStatusKind.ItemInBag);
			}
			else if (OnCountChanged != null)
			{
				OnCountChanged(slotIndex, currentItem.isBabyItem);
			}
		}
		
		/// <summary>
		/// Sets capacity to k bag slots plus the offset and copies the old slots to the start of a
		/// new array; Array.CopyTo throws if the new array is shorter than the old one, so k must
		/// not shrink the bag, and Slots must already exist.
		/// </summary>
		public void RebaseSlots(int k)
		{
			this.SetCapacity(k + this.GetOffset());
			IvtrItem[] tmparray = Slots;
			Slots = new IvtrItem[this.GetCapacity()];
			tmparray.CopyTo(Slots, 0);
		}
		
		//增加当前容器大小k格
		public void ExpandCapacity(int k)
		{
			// Adds k slots at the end; existing slots keep their indices.
			this.SetCapacity(this.GetCapacity() + k);
			// Slots is resized in place to match the new capacity.
			Array.Resize<IvtrItem>(ref Slots, this.GetCapacity());
		}
		
		//获得当前容器物品类别为type的总数
		public int CountItemsOfType(Metadata.ItemType type)
		{
			// Sums stack counts over every slot, worn ones included, e.g. stacks of 2 and 5 give
			// 7.
			int num = 0;
			foreach (IvtrItem item in Slots)
			{
				if (item != null && item.Type == type)
				{
					num += item.Count;//已有物品叠加总数
				}
			}
			return num;
		}
		
		/// <summary>
		/// Collects bag-area items (position at or above the offset) with the given ID, sorted with
		/// itemComparer, and returns the List itself as IEnumerable.
		/// </summary>
		public IEnumerable<IvtrItem> GetBagItemsById(int itemid)
		{
			List<IvtrItem> result = new List<IvtrItem>();
			for (int i = 0; i < Slots.Length; i++)
			{
				IvtrItem item = Slots[i];
				if (item != null && item.PosInInventory >= GetOffset() && item.ID == itemid)
				{
					result.Add(item);
				}
			}
			result.Sort(itemComparer);
			return result;
		}
		
		/// <summary>
		/// Counterpart of GetBagItemsById for the worn area below the offset, returned as an array.
		/// With an offset of 0, as in ServerInventory, it finds no item that SetItem placed.
		/// </summary>
		public IEnumerable<IvtrItem> GetWornItemsById(int itemid)
		{
			List<IvtrItem> result = new List<IvtrItem>();
			for (int i = 0; i < Slots.Length; i++)
			{
				IvtrItem item = Slots[i];
				if (item != null && item.PosInInventory < GetOffset() && item.ID == itemid)
				{
					result.Add(item);
				}
			}
			result.Sort(itemComparer);
			return result.ToArray();
		}
		
		/// <summary>
		/// Total usable count of an ID: bag area only, OutOfDate items skipped, and 0 before
		/// ResetSlots.
		/// </summary>
		public int CountAvailableById(int itemid)
		{
			if (Slots == null)
			{
				return 0;
			}
			int num = 0;
			for (int i = 0; i < Slots.Length; i++)
			{
				IvtrItem item = Slots[i];
				if (item != null && item.PosInInventory >= GetOffset() && item.ID == itemid && !item.OutOfDate)
				{
					num += item.Count;
				}
			}
			return num;
		}
		#endregion
		
		#region utils method
		//通过物品类型查找物品
		public IvtrItem[] GetItemsByTemplateType(Metadata.ItemType elementType)
		{
			// Matches on the template's element_type and, unlike most queries, takes worn slots
			// too and does not sort.
			List<IvtrItem> list = new List<IvtrItem>();

			for (int i = 0; i != this.Slots.Length; ++i)
			{
				if (Slots[i] == null)
				{
					continue;
				}
				if (Slots[i].BackupTemplate.element_type == elementType)
				{
					list.Add(this.Slots[i]);
				}
			}
			return list.ToArray();
		}
		
		//查找指定位置的物品
		public IvtrItem GetItemAt(int slotIndex)
		{
			// Any index outside 0 to capacity - 1 yields null, which the server handlers treat as
			// nothing to update.
			if (slotIndex < 0 || slotIndex >= this.GetCapacity())
			{
				return null;
			}
			return Slots[slotIndex];
		}
		
		public IvtrItem[] GetZeroTypeBagItems()
		{
			List<IvtrItem> list = new List<IvtrItem>();
			for (int i = 0; i < Slots.Length; i++)
			{
				IvtrItem item = Slots[i];
				// Bag-area items whose Type is the enum's default value, in slot order.
				if (item != null && item.Type == default(Metadata.ItemType) && item.PosInInventory >= GetOffset())
				{
					list.Add(item);
				}
			}
			return list.ToArray();
		}
		
		//通过类型规则排序获得所有可用物品
		public IvtrItem[] FilterItems(int firstRuleParam, int secondRuleParam, ItemSortRule rule)
		{
			List<IvtrItem> list = new List<IvtrItem>();
			if(Slots == null || Slots.Length == 0)
			{
				return list.ToArray();
			}
			// firstRuleParam 0 takes every bag item valid for rule. Otherwise a secondRuleParam of
			// 255 matches SubCategory0 alone, and any other value matches both SubCategory0 and
			// SubCagegory1. CountFiltered repeats these three cases without sorting, so the two
			// must change together.
			if (firstRuleParam == 0)
			{
				for (int i = 0; i < Slots.Length; i++)
				{
					IvtrItem item = Slots[i];
					if (item != null && item.IsValidForSortRule(rule)
					    && item.PosInInventory >= GetOffset())
					{
						list.Add(item);
					}
				}
				list.Sort(itemComparer);
			}
			else if (secondRuleParam == 255)
			{
				for (int i = 0; i < Slots.Length; i++)
				{
					IvtrItem item = Slots[i];
					if (item != null && item.SubCategory0 == firstRuleParam && item.IsValidForSortRule(rule)
					    && item.PosInInventory >= GetOffset())
					{
						list.Add(item);
					}
				}
				list.Sort(itemComparer);
			}
			else
			{
				for (int i = 0; i < Slots.Length; i++)
				{
					IvtrItem item = Slots[i];
					if (item != null && item.SubCategory0 == firstRuleParam && item.SubCagegory1 == secondRuleParam && item.IsValidForSortRule(rule)
					    && item.PosInInventory >= GetOffset())
					{
						list.Add(item);
					}
				}
				list.Sort(itemComparer);
			}
			return list.ToArray();
		}
		
		//通过类型规则排序获得第几页的所有物品
		public IvtrItem[] GetPagedItems(int pageNo, int firstRuleIndex, int secondRuleIndex, ItemSortRule rule)
		{
			IvtrItem[] result = new IvtrItem[PageSize];
			IvtrItem[] tmp = this.FilterItems(firstRuleIndex, secondRuleIndex, rule);
			// Matches are counted from 1 over non-null entries: page 0 keeps matches 1 to 8
			// (minIndex 1, maxIndex 9), page 1 keeps 9 to 16. The result always has PageSize
			// entries, with nulls after the last match.
			int minIndex = pageNo * PageSize + 1;
			int maxIndex = minIndex + PageSize;
			int count = 0;
			int indexa = 0;
			for (int i = 0; i < tmp.Length; i++)
			{
				if (tmp[i] == null)
				{
					continue;
				}
				indexa++;
				if (indexa < minIndex)
				{
					continue;
				}
				if (indexa >= maxIndex)
				{
					break;
				}
				result[count++] = tmp[i];
			}
			return result;
		}
		
		public int GetPageCount(int firstRuleIndex, int secondRuleIndex, ItemSortRule rule)
		{
			// Uses CountFiltered, which must agree with FilterItems for the last page to line up
			// with GetPagedItems.
			int totalCount = this.CountFiltered(firstRuleIndex, secondRuleIndex, rule);
			return (totalCount + PageSize - 1) / PageSize;
		}
		
		public int GetPageCountForName(string name)
		{
			// Rounded up as in GetPageCount; an empty name gives 0 pages.
			int num = this.CountByName(name);
			return (num + PageSize - 1) / PageSize;
		}
		
		public int CountByName(string name)
		{
			// A null or empty name returns 0 before Slots is touched; otherwise a bag item counts
			// when its Name contains the text.
			if (ExtendedString.IsNullOrEmpty(name))
			{
				return 0;
			}
			List<IvtrItem> list = new List<IvtrItem>();
			for (int i = 0; i < Slots.Length; i++)
			{
				IvtrItem item = Slots[i];
				if (item != null && item.Name.Contains(name) && item.PosInInventory >= GetOffset())
				{
					list.Add(item);
				}
			}
			return list.Count;
		}
		
		//根据物品名称查找物品
		public IvtrItem[] GetItemsByName(string name)
		{
			// Same match as CountByName but with no empty-name check, sorted with itemComparer.
			List<IvtrItem> list = new List<IvtrItem>();
			for (int i = 0; i < Slots.Length; i++)
			{
				IvtrItem item = Slots[i];
				if (item != null && item.Name.Contains(name) && item.PosInInventory >= GetOffset())
				{
					list.Add(item);
				}
			}
			list.Sort(itemComparer);
			return list.ToArray();
		}
		
		public IvtrItem[] GetNamePage(int pageNo, string name)
		{
			List<IvtrItem> list = new List<IvtrItem>();
			for (int i = 0; i < Slots.Length; i++)
			{
				IvtrItem item = Slots[i];
				if (item != null && item.Name.Contains(name) && item.PosInInventory >= GetOffset())
				{
					list.Add(item);
				}
			}
			list.Sort(itemComparer);
			IvtrItem[] listtmp = list.ToArray();
			IvtrItem[] result = new IvtrItem[PageSize];
			// The empty-name check comes after filtering, so an empty name still gets an all-null
			// page and not every item.
			if (ExtendedString.IsNullOrEmpty(name))
			{
				return result;
			}
			// With 10 matches, page 1 has start 8 and end 16 and copies matches 8 and 9 into
			// result[0] and result[1], the rest staying null; a start past the list returns an
			// all-null page.
			int start = pageNo * PageSize;
			int end = start + PageSize;
			if (start >= listtmp.Length)
			{
				return result;
			}
			int count = 0;
			for (int j = start; j < end && j < listtmp.Length; j++)
			{
				result[count++] = listtmp[j];
				if (count >= PageSize)
				{
					break;
				}
			}
			return result;
		}
		
		//通过规则查找物品个数
		public int CountFiltered(int firstRuleParam, int secondRuleParam, ItemSortRule rule)
		{
			// Counts with the same three cases as FilterItems, without sorting.
			List<IvtrItem> list = new List<IvtrItem>();
			if (firstRuleParam == 0)
			{
				for (int i = 0; i < Slots.Length; i++)
				{
					IvtrItem item = Slots[i];
					if (item != null && item.IsValidForSortRule(rule)
					    && item.PosInInventory >= GetOffset())
					{
						list.Add(item);
					}
				}
			}
			else if (secondRuleParam == 255)
			{
				for (int i = 0; i < Slots.Length; i++)
				{
					IvtrItem item = Slots[i];
					if (item != null && item.SubCategory0 == firstRuleParam && item.IsValidForSortRule(rule)
					    && item.PosInInventory >= GetOffset())
					{
						list.Add(item);
					}
				}
			}
			else
			{
				for (int i = 0; i < Slots.Length; i++)
				{
					IvtrItem item = Slots[i];
					if (item != null && item.SubCategory0 == firstRuleParam && item.SubCagegory1 == secondRuleParam && item.IsValidForSortRule(rule)
					    && item.PosInInventory >= GetOffset())
					{
						list.Add(item);
					}
				}
			}
			return list.Count;
		}
		#endregion
		
		//清空容器
		public void ClearAll()
		{
			// The counts are reset before the null check, so an inventory never sized still reads
			// as empty; slots are cleared but the array and capacity are kept.
			this.SetOccupiedCount(0);
			m_typeCountDic.Clear();
			if (Slots == null)
			{
				return;
			}
			for (int i = 0; i < this.GetCapacity(); i++)
			{
				Slots[i] = null;
			}
		}
		
		/// <summary>
		/// Applies the server's active and inactive slot lists; ids below 0 are skipped in the
		/// first and last passes.
		/// </summary>
		public void UpdateActiveState(LANRAREL.Common.IntVector activeSlots, LANRAREL.Common.IntVector inactiveSlots, int mark = 0)
		{
			//增加物品显示状态
			foreach (int id in activeSlots)
			{		
				if (id >= 0 && Slots[id] != null)
				{
					Slots[id].Active = true;
				}
			}
			
			// The second pass only runs for mark 1 and resets ExtraData on active slots. Index -1
			// is skipped here as in the other loops.
			if (mark == 1 && LocalPlayer.GetInstance().RigLink() != null)
			{			
				foreach (int id in activeSlots)
				{	
					if(id == -1)
						continue;
					IvtrItem item = Slots[id];
					if (item == null && id >= 0)
					{
						Debug.LogError("no such Item!");
						continue;
					}
					item.ExtraData = 0;
				}
			}
			
			//使物品关闭其侦听状态
			foreach (int id in inactiveSlots)
			{
				// Deactivated items also get ExtraData set to 0.
				if (id >= 0 && Slots[id] != null)
				{
					Slots[id].Active = false;
					Slots[id].ExtraData = 0;
				}
			}
			ItemBagController itemController = UIControllerManager.GetUIController<ItemBagController>("UIItemBagController");
			// An open adult bag dialog has its item list cleared after the states change.
			if (itemController != null && itemController.IsBagDialogShown() && itemController.IsAdultBag())
			{
				
				itemController.ClearItemList();
			}
		}
		
		#region server commands
		/// <summary>
		/// The server's bag commands; registered when the game (re)starts. Pocket type 1 is the
		/// baby's bag (ServerInventory), any other the player's (GameSingleton).
		/// </summary>
		public static void RegisterHandlers()
		{
			const string owner = "ItemInventory";
			// Each reply type gets one handler under the same owner and arguments; every handler
			// returns true.
			DanceGame.MessageBus.Register(owner, LANRAREL.InventoryGet_Re.COMMAND_TYPE, 3000, new DanceGame.MessageBus.CommandHandler(OnInventoryGot));
			DanceGame.MessageBus.Register(owner, LANRAREL.ItemUse_Re.COMMAND_TYPE, 3000, new DanceGame.MessageBus.CommandHandler(OnItemUsed));
			DanceGame.MessageBus.Register(owner, LANRAREL.ItemUseNotify.COMMAND_TYPE, 3000, new DanceGame.MessageBus.CommandHandler(OnItemUseNotified));
			DanceGame.MessageBus.Register(owner, LANRAREL.ItemActivate_Re.COMMAND_TYPE, 3000, new DanceGame.MessageBus.CommandHandler(OnItemActivated));
			DanceGame.MessageBus.Register(owner, LANRAREL.ItemSell_Re.COMMAND_TYPE, 3000, new DanceGame.MessageBus.CommandHandler(OnItemSold));
			DanceGame.MessageBus.Register(owner, LANRAREL.ItemMultiSell_Re.COMMAND_TYPE, 3000, new DanceGame.MessageBus.CommandHandler(OnItemsSold));
			DanceGame.MessageBus.Register(owner, LANRAREL.ItemRecharge_Re.COMMAND_TYPE, 3000, new DanceGame.MessageBus.CommandHandler(OnItemRecharged));
		}

		private static ItemInventory Pocket(int pocketType)
		{
			// ServerInventory's instance has offset 0, so baby bag positions are slot indices as
			// they stand.
			if (pocketType == 1)
			{
				return ServerInventory.GetZeroTypeBagItems();
			}
			return GameSingleton.GetZeroTypeBagItems();
		}

		/// <summary>Shows a refusal; true when there was one.</summary>
		private static bool Refused(int retcode)
		{
			// A nonzero retcode shows a popup keyed by that code; 0 is success and shows nothing.
			if (retcode != 0)
			{
				ListItems.SysMessageController.PopupById(retcode);
			}
			return retcode != 0;
		}

		private static bool OnInventoryGot(LANRAREL.Command command)
		{
			LANRAREL.InventoryGet_Re re = (LANRAREL.InventoryGet_Re)command;
			// On refusal both bags keep their contents; otherwise the player bag and the baby bag
			// are each rebuilt from their own capacity and item list.
			if (!Refused(re.retcode))
			{
				Pocket(0).Fill(re.capacity, re.items);
				Pocket(1).Fill(re.baby_capacity, re.baby_items);
			}
			return true;
		}

		/// <summary>
		/// Empties the bag, gives it capacity bag slots and puts each server item at its position with
		/// its count and flags; an item whose template is missing is left out.
		/// </summary>
		private void Fill(int capacity, LANRAREL.Common.RpcDataVector<GInventory> items)
		{
			// ClearAll runs before ResetSlots because ResetSlots keeps the occupied count, which
			// SetItem then rebuilds item by item. This call binds to ItemInventory.ClearAll even
			// on a ServerInventory, since that class hides the method and does not override it.
			this.ClearAll();
			this.ResetSlots(capacity);
			foreach (GInventory inventory in items)
			{
				IvtrItem item = IvtrItem.Create(Metadata.Template.GetValue(inventory.id) as Metadata.IvtrItemTemplate, inventory.create_date, inventory.expire_date, inventory.data);
				if (item != null)
				{
					item.Count = inventory.count;
					item.State = inventory.proctype;
					// Items sharing a position stack when their types match, and a position at or
					// past capacity is dropped by SetItem.
					this.SetItem(inventory.pos, item);
				}
			}
		}

		/// <summary>
		/// The reply carries no count: the ItemUseNotify that follows a use takes the items away.
		/// </summary>
		private static bool OnItemUsed(LANRAREL.Command command)
		{
			// Only the refusal popup; the bag changes when ItemUseNotify arrives.
			Refused(((LANRAREL.ItemUse_Re)command).retcode);
			return true;
		}

		/// <summary>
		/// count items of the stack at pos were used up; a stack used up empties its slot.
		/// </summary>
		private static bool OnItemUseNotified(LANRAREL.Command command)
		{
			LANRAREL.ItemUseNotify notify = (LANRAREL.ItemUseNotify)command;
			ItemInventory bag = Pocket(notify.pocket_type);
			IvtrItem item = bag.GetItemAt(notify.pos);
			// The ID check skips a notice for a slot that now holds something else. A stack of 5
			// with count 2 drops to 3; with count 5 it reaches 0 and SetItemCount clears the slot.
			if (item != null && item.ID == notify.id)
			{
				bag.SetItemCount(notify.pos, item.Count - notify.count);
			}
			return true;
		}

		/// <summary>
		/// The positions worn after an item was put on or taken off: the flags follow them, and the
		/// item is shown on or taken off the player (the baby for pocket 1) with the others worn.
		/// </summary>
		private static bool OnItemActivated(LANRAREL.Command command)
		{
			LANRAREL.ItemActivate_Re re = (LANRAREL.ItemActivate_Re)command;
			if (Refused(re.retcode))
			{
				return true;
			}
			ItemInventory bag = Pocket(re.pocket_type);
			LANRAREL.Common.IntVector active = new LANRAREL.Common.IntVector();
			LANRAREL.Common.IntVector inactive = new LANRAREL.Common.IntVector();
			List<IvtrItem> others = new List<IvtrItem>();
			foreach (ItemPosLoc loc in re.active_pos)
			{
				active.Add(loc.pos);
				// Items at active positions other than the one just changed become that item's
				// OtherUsedItems.
				if (loc.pos != re.pos && bag.GetItemAt(loc.pos) != null)
				{
					others.Add(bag.GetItemAt(loc.pos));
				}
			}
			foreach (ItemPosLoc loc in re.inactive_pos)
			{
				inactive.Add(loc.pos);
			}
			// pocket_type is passed as the mark argument, so for pocket 1 the second pass also
			// resets ExtraData on active slots.
			bag.UpdateActiveState(active, inactive, re.pocket_type);
			IvtrItem item = bag.GetItemAt(re.pos);
			if (item != null)
			{
				// The item at re.pos is activated after the flags are updated, pocket 1 through
				// the baby equip call.
				item.OtherUsedItems = others.ToArray();
				if (re.pocket_type == 1)
				{
					item.ActivateBabyEquip();
				}
				else
				{
					item.Activate();
				}
			}
			return true;
		}

		/// <summary>
		/// The stack at id (the position sold from) leaves the bag.
		/// </summary>
		private static bool OnItemSold(LANRAREL.Command command)
		{
			LANRAREL.ItemSell_Re re = (LANRAREL.ItemSell_Re)command;
			ItemInventory bag = Pocket(re.pocket_type);
			// Refused runs first in the condition, so a refusal popup shows even when the slot is
			// already empty; SetItem(null) then zeroes, announces and clears the slot and lowers
			// the occupied count for bag positions.
			if (!Refused(re.retcode) && bag.GetItemAt(re.id) != null)
			{
				bag.SetItem(re.id, null);
				ListItems.SysMessageController.Popup(Metadata.Config.Item<Metadata.ItemBagConfig>().sell_success);
			}
			return true;
		}

		/// <summary>
		/// The positions and counts the last multi-sell sent (the bag's sale cart), which its reply
		/// does not repeat.
		/// </summary>
		public static Dictionary<int, int> MultiSelling = new Dictionary<int, int>();

		/// <summary>
		/// The counts of the last multi-sell leave their stacks, a stack sold whole its slot, but
		/// for the positions the server failed to sell; its reply answered, the sale is done.
		/// </summary>
		private static bool OnItemsSold(LANRAREL.Command command)
		{
			LANRAREL.ItemMultiSell_Re re = (LANRAREL.ItemMultiSell_Re)command;
			ItemInventory bag = Pocket(re.pocket_type);
			if (!Refused(re.retcode))
			{
				foreach (KeyValuePair<int, int> sold in MultiSelling)
				{
					IvtrItem item = bag.GetItemAt(sold.Key);
					// With MultiSelling holding {12: 3} and 5 items at slot 12, the stack drops to
					// 2; with exactly 3 it reaches 0 and the slot empties. Positions listed in
					// itemsell_fails keep their counts.
					if (item != null && !re.itemsell_fails.Exists(fail => fail.key == sold.Key))
					{
						bag.SetItemCount(sold.Key, item.Count - sold.Value);
					}
				}
				ListItems.SysMessageController.Popup(Metadata.Config.Item<Metadata.ItemBagConfig>().sell_success);
			}
			// The cart is emptied on refusal too, so a retry must fill it again.
			MultiSelling.Clear();
			return true;
		}

		/// <summary>
		/// A renewed item takes its new expiry and trial flag; its row is redrawn.
		/// </summary>
		private static bool OnItemRecharged(LANRAREL.Command command)
		{
			LANRAREL.ItemRecharge_Re re = (LANRAREL.ItemRecharge_Re)command;
			// The item is looked up before the refusal check but only changed on success;
			// OnCountChanged is raised to redraw the row.
			IvtrItem item = Pocket(re.pocket_type).GetItemAt(re.pos);
			if (!Refused(re.retcode) && item != null)
			{
				item.ExpireDate = re.expire_date;
				item.IsTrial = re.is_trial != 0;
				if (OnCountChanged != null)
				{
					OnCountChanged(re.pos, item.isBabyItem);
				}
			}
			return true;
		}
		#endregion
		
		#region Properties
		public int GetCapacity()
		{
			return this.m_nCapacity;
		}
		
		private void SetCapacity(int value)
		{
			this.m_nCapacity = value;
		}
		
		public int GetOccupiedCount()
		{
			return this.m_nSize;
		}
		
		public void SetOccupiedCount(int value)
		{
			this.m_nSize = value;
		}
		
		public int GetPageTotal()
		{
			// Occupied slots over PageSize, rounded up: 9 occupied gives 2 pages.
			return (this.GetOccupiedCount() + PageSize - 1) / PageSize;
		}
		
		protected void SetOffset(int value)
		{
			// Only subclasses set the offset, and it must be set before ResetSlots, since capacity
			// and the bag and worn split both read it.
			this.m_nBabyCapacity = value;
		}
		
		public int GetOffset()
		{
			return this.m_nBabyCapacity;
		}
		#endregion
	}
}
