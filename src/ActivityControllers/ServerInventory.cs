/*
 * Holds the single baby-bag inventory with no worn slots (offset 0), plus static tables of item
 * displays keyed by slot. ApplyServerInventory first marks every stored item with ExtraData 99
 * through this class's own ClearAll, then switches the listed positions to active with ExtraData
 * 0, so unlisted items keep 99.
 */
using System.Collections.Generic;
using UnityEngine;
using LANRAREL.Rpcdata;
namespace ActivityControllers
{
	public class ServerInventory : ItemInventory
	{
		private ServerInventory()
		{
			SetOffset(0);
		}
		
		public static Dictionary<int, ItemDisplay> PrimaryDisplays = new Dictionary<int, ItemDisplay>();
		public static Dictionary<int, ItemDisplay> SecondaryDisplays = new Dictionary<int, ItemDisplay>();
		private static ServerInventory instance = new ServerInventory();

        /// <summary>
        /// 单例
        /// </summary>
		public static new ServerInventory GetZeroTypeBagItems()
		{
            // Makes the instance again if it is ever null; the static initializer creates the
            // first one.
            if (ServerInventory.instance == null)
			{
				ServerInventory.instance = new ServerInventory();
			}
			return ServerInventory.instance;
		}

        /// <summary>
        /// 把物品设置成亮的状态
        /// </summary>
		public void ApplyServerInventory(LANRAREL.Common.RpcDataVector<GInventory> inventories)
		{			
			//改变物品状态为亮色
			this.ClearAll();
			foreach (GInventory inventory in inventories)
			{
				if (inventory.pos >= 0 && inventory.pos < this.GetCapacity())
				{
                    Slots[inventory.pos].Active = true;
                    Slots[inventory.pos].ExtraData = 0;
				}
			}
		}
		
		/// <summary>
		/// Hides the base ClearAll: slots, capacity and the occupied count stay, only ExtraData
		/// changes.
		/// </summary>
		public new void ClearAll()
		{
			//使物品关闭其侦听状态
            foreach (IvtrItem item in this.Slots)
			{
				if (item != null)
				{
					item.ExtraData = 99;
				}
			}
		}
		
		public static void CreateDisplay(int slot, int displayId, LANRAREL.Common.Octets data)
		{
			// Only a result that is a CharacterElement gets its data set and is registered.
			CharacterElement element = ItemDisplay.Create(displayId) as CharacterElement;			
			if (element != null)
			{
				element.SetData(data);
				RegisterDisplay(slot, element);
			}
		}		
		
		public static void RegisterDisplay(int key, ItemDisplay display)
		{
			// The first display for a key goes to PrimaryDisplays; one with a different ID goes to
			// SecondaryDisplays once, and any later one, or one with the primary's ID, is dropped.
			if (!PrimaryDisplays.ContainsKey(key))
			{
				PrimaryDisplays.Add(key, display);
			}
			else if (ExtendedIDictionary.Get<int, ItemDisplay>(PrimaryDisplays, key).ID != display.ID)
			{
				if (SecondaryDisplays.ContainsKey(key))
				{
					return;
				}
				SecondaryDisplays.Add(key, display);
			}
		}
	}
}
