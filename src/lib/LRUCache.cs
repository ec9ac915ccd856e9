using System;
using System.Collections.Generic;
using App.Layout;

namespace lib
{
	/// <summary>
	/// The downloads shared by file name, at most capacity of them: a use moves an entry to the
	/// front, and past capacity the least recently used entries that CanUnload are disposed and
	/// dropped. Entries still in use, and the one just added, stay, even past capacity.
	/// </summary>
	public class LRUCache
	{
		readonly int _capacity;
		readonly LinkedList<KeyValuePair<string, CachedBundle>> _order = new LinkedList<KeyValuePair<string, CachedBundle>>();
		readonly Dictionary<string, LinkedListNode<KeyValuePair<string, CachedBundle>>> _nodes = new Dictionary<string, LinkedListNode<KeyValuePair<string, CachedBundle>>>();

		public LRUCache(int capacity)
		{
			_capacity = capacity;
		}

		/// <summary>
		/// The entry under key, now the most recently used, or null.
		/// </summary>
		public CachedBundle Get(string key)
		{
			LinkedListNode<KeyValuePair<string, CachedBundle>> node;
			if (!_nodes.TryGetValue(key, out node))
				return null;
			_order.Remove(node);
			_order.AddFirst(node);
			return node.Value.Value;
		}

		/// <summary>
		/// The entry under key; when there is none, create's result is stored under it first.
		/// </summary>
		public CachedBundle SetDefault(string key, Func<CachedBundle> create)
		{
			CachedBundle item = Get(key);
			if (null != item)
				return item;
			item = create();
			_nodes[key] = _order.AddFirst(new KeyValuePair<string, CachedBundle>(key, item));
			_Trim();
			return item;
		}

		public void Remove(string key)
		{
			LinkedListNode<KeyValuePair<string, CachedBundle>> node;
			if (_nodes.TryGetValue(key, out node))
			{
				_order.Remove(node);
				_nodes.Remove(key);
			}
		}

		void _Trim()
		{
			LinkedListNode<KeyValuePair<string, CachedBundle>> node = _order.Last;
			while (_nodes.Count > _capacity && null != node && node != _order.First)
			{
				LinkedListNode<KeyValuePair<string, CachedBundle>> previous = node.Previous;
				CachedBundle item = node.Value.Value;
				if (null == item || item.CanUnload())
				{
					_order.Remove(node);
					_nodes.Remove(node.Value.Key);
					if (null != item)
						item.Dispose();
				}
				node = previous;
			}
		}
	}
}
