public static class ExtendedArray
{
	/// <summary>
	/// array[index], or the default value when array is null or index is outside it.
	/// </summary>
	public static T Get<T>(this T[] array, int index)
	{
		if (null == array || index < 0 || index >= array.Length)
			return default(T);
		return array[index];
	}

	/// <summary>
	/// A new array of length size holding the first items of array (all of them when it grows);
	/// array itself is left as it was. A null array counts as empty.
	/// </summary>
	public static T[] Resize<T>(this T[] array, int size)
	{
		T[] result = array;
		System.Array.Resize(ref result, size);
		return result;
	}
}
