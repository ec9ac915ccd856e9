/*
 * Tempo source whose GetBpm always returns 100.
 */
namespace Activities
{
	public class FixedBpmProvider : IBpmProvider
	{
		public int GetBpm()
		{
			return 100;
		}
	}
}
