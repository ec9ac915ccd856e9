using System.Collections.Generic;
using System.Text;

public static class ExtendedString
{
	public static bool IsNullOrEmpty(this string s)
	{
		return string.IsNullOrEmpty(s);
	}

	/// <summary>
	/// True for a non-empty run of the digits 0-9 only: "0123" is a number, "-1", "1.5" and "" are not.
	/// </summary>
	public static bool IsNumber(this string s)
	{
		if (string.IsNullOrEmpty(s))
			return false;
		foreach (char c in s)
		{
			if (c < '0' || c > '9')
				return false;
		}
		return true;
	}

	/// <summary>
	/// The values as strings, separator between each two: Join("-", {1, 2, 3}) is "1-2-3".
	/// </summary>
	public static string Join<T>(string separator, IEnumerable<T> values)
	{
		StringBuilder sb = new StringBuilder();
		bool first = true;
		foreach (T value in values)
		{
			if (!first)
				sb.Append(separator);
			sb.Append(value);
			first = false;
		}
		return sb.ToString();
	}
}
