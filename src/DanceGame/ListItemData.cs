using System;
using System.Collections.Generic;

namespace DanceGame
{
	/// <summary>
	/// The data of one list row. It keeps the proxies that show it, so a change to the data
	/// refreshes every row it is on.
	/// </summary>
	public class ListItemData : IDisposable
	{
		private readonly List<ListItemProxy> proxies = new List<ListItemProxy>();
		private bool active;

		public List<ListItemProxy> GetProxies()
		{
			return proxies;
		}

		public List<ListItemProxy> GetItems()
		{
			return proxies;
		}

		public void AddProxy(ListItemProxy proxy)
		{
			if (!proxies.Contains(proxy))
			{
				proxies.Add(proxy);
			}
		}

		public void SetProxy(ListItemProxy proxy)
		{
			AddProxy(proxy);
		}

		public void RemoveProxy(ListItemProxy proxy)
		{
			proxies.Remove(proxy);
		}

		public virtual void OnRemoveItem(ListItemProxy proxy)
		{
			RemoveProxy(proxy);
		}

		/// <summary>
		/// Redraws every row showing this data.
		/// </summary>
		public virtual void Refresh()
		{
			foreach (ListItemProxy proxy in proxies.ToArray())
			{
				proxy.RefreshItemUI();
			}
		}

		public void NotifyChanged()
		{
			Refresh();
		}

		public bool IsActive()
		{
			return active;
		}

		internal void ShowOnRow(bool visible)
		{
			OnVisibilityChanged(visible);
		}

		/// <summary>
		/// A row showing or hiding this data; the data counts as active while shown.
		/// </summary>
		protected virtual void OnVisibilityChanged(bool visible)
		{
			active = visible;
		}

		public virtual void Dispose()
		{
			proxies.Clear();
		}
	}
}
