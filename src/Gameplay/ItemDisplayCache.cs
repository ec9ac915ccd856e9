/*
 * Keeps one prototype ItemDisplay per item id in a static dictionary and hands out clones of it.
 */
using System.Collections.Generic;

namespace Gameplay
{
    public class ItemDisplayCache
    {
        /// <summary>
        /// Null until Clear runs, so Clear must be called before Get, Add, Contains or Remove.
        /// </summary>
        private static Dictionary<int, ItemDisplay> _items;

        public ItemDisplayCache()
        {
        }

        /// <summary>
        /// Disposes every cached entry, then replaces the table with an empty one.
        /// </summary>
        public static void Clear()
        {
            if ((null != _items))
            {
                foreach (KeyValuePair<int, ItemDisplay> keyValuePair in _items)
                {
                    if (keyValuePair.Value != null)
                    {
                        keyValuePair.Value.Dispose();
                    }
                }
            }

            _items = new Dictionary<int, ItemDisplay>();
        }

        public static ItemDisplay Get(int id)
        {
            if (_items.ContainsKey(id))
            {
                // Callers get Clone(), which is a fresh instance for types that override it and
                // the cached object itself for those that don't.
                return _items.Get(id).Clone();
            }

            return null;
        }

        public static bool Contains(ItemDisplay item)
        {
            return _items.ContainsValue(item);
        }

        public static void Remove(ItemDisplay item)
        {
            // Removes by the item's ID only if that exact object is cached. A clone not held in
            // the table leaves it unchanged.
            if (_items.ContainsValue(item))
            {
                _items.Remove(item.ID);
            }
        }

        public static void Add(int id, ItemDisplay item)
        {
            // A duplicate id is logged and then overwritten by the new item.
            if (_items.ContainsKey(id))
            {
                UnityEngine.Debug.LogError("the itemdisplay exist in the map");
            }

            _items[id] = item;
        }
    }
}
