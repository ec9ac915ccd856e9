using System.Collections.Generic;

public static class ExtendedIDictionary
{
	/// <summary>
	/// The value under key, or defaultValue when there is none.
	/// </summary>
	public static V Get<K, V>(this IDictionary<K, V> dictionary, K key, V defaultValue)
	{
		V value;
		return dictionary.TryGetValue(key, out value) ? value : defaultValue;
	}

	public static V Get<K, V>(this IDictionary<K, V> dictionary, K key)
	{
		return Get(dictionary, key, default(V));
	}

	/// <summary>
	/// Every pair of source is set into dictionary; a key already there takes source's value.
	/// </summary>
	public static void AddRange<K, V>(this IDictionary<K, V> dictionary, IDictionary<K, V> source)
	{
		foreach (KeyValuePair<K, V> pair in source)
			dictionary[pair.Key] = pair.Value;
	}
}
