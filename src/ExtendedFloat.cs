public static class ExtendedFloat
{
	/// <summary>
	/// True when value lies within one millionth of zero.
	/// </summary>
	public static bool IsZero(this float value)
	{
		return value < ExtendedBinarySearch.eps && value > -ExtendedBinarySearch.eps;
	}
}
