using System;
using System.Collections.Generic;

public static class ExtendedEnumerable
{
	/// <summary>
	/// Calls action on each item in order; a null source has none.
	/// </summary>
	public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
	{
		if (null == source)
			return;
		foreach (T item in source)
			action(item);
	}

	/// <summary>
	/// The items for which predicate holds, lazily, in order.
	/// </summary>
	public static IEnumerable<T> Filter<T>(this IEnumerable<T> source, Func<T, bool> predicate)
	{
		foreach (T item in source)
		{
			if (predicate(item))
				yield return item;
		}
	}

	/// <summary>
	/// Each item mapped through selector, lazily, in order.
	/// </summary>
	public static IEnumerable<R> MapTo<T, R>(this IEnumerable<T> source, Func<T, R> selector)
	{
		foreach (T item in source)
			yield return selector(item);
	}

	public static bool Any<T>(this IEnumerable<T> source, Func<T, bool> predicate)
	{
		foreach (T item in source)
		{
			if (predicate(item))
				return true;
		}
		return false;
	}

	public static int Count<T>(this IEnumerable<T> source)
	{
		int count = 0;
		foreach (T item in source)
			++count;
		return count;
	}

	public static int Count<T>(this IEnumerable<T> source, Func<T, bool> predicate)
	{
		int count = 0;
		foreach (T item in source)
		{
			if (predicate(item))
				++count;
		}
		return count;
	}

	/// <summary>
	/// A new array of the items sorted by comparison; source is left as it was.
	/// </summary>
	public static T[] Sort<T>(this IEnumerable<T> source, Comparison<T> comparison)
	{
		T[] items = ToArray(source);
		Array.Sort(items, comparison);
		return items;
	}

	/// <summary>
	/// The first item for which predicate holds, or defaultValue when none does.
	/// </summary>
	public static T FirstOrDefault<T>(this IEnumerable<T> source, Func<T, bool> predicate, T defaultValue)
	{
		foreach (T item in source)
		{
			if (predicate(item))
				return item;
		}
		return defaultValue;
	}

	/// <summary>
	/// The item with the largest key (the first of equal ones), or the default for no items.
	/// </summary>
	public static T Max<T, K>(this IEnumerable<T> source, Func<T, K> key)
	{
		Comparer<K> comparer = Comparer<K>.Default;
		T best = default(T);
		bool any = false;
		foreach (T item in source)
		{
			if (!any || comparer.Compare(key(item), key(best)) > 0)
				best = item;
			any = true;
		}
		return best;
	}

	public static int Sum(this IEnumerable<int> source)
	{
		int sum = 0;
		foreach (int item in source)
			sum += item;
		return sum;
	}

	public static T[] ToArray<T>(this IEnumerable<T> source)
	{
		return new List<T>(source).ToArray();
	}

	public static List<T> ToList<T>(this IEnumerable<T> source)
	{
		return new List<T>(source);
	}

	public static HashSet<T> ToHashSet<T>(this IEnumerable<T> source)
	{
		return new HashSet<T>(source);
	}

	/// <summary>
	/// The items sorted by key, ascending; items with equal keys keep their order.
	/// </summary>
	public static IEnumerable<T> OrderBy<T, K>(this IEnumerable<T> source, Func<T, K> key)
	{
		List<KeyValuePair<int, T>> items = new List<KeyValuePair<int, T>>();
		foreach (T item in source)
			items.Add(new KeyValuePair<int, T>(items.Count, item));
		Comparer<K> comparer = Comparer<K>.Default;
		items.Sort((l, r) =>
		{
			int order = comparer.Compare(key(l.Value), key(r.Value));
			return order != 0 ? order : l.Key.CompareTo(r.Key);
		});
		foreach (KeyValuePair<int, T> item in items)
			yield return item.Value;
	}
}
