using System;

namespace LANRAREL.Common
{
	public static class WatchDog
	{
		/// <summary>
		/// Seconds since 1970-01-01 UTC.
		/// </summary>
		public static long GetTime()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}
	}
}
