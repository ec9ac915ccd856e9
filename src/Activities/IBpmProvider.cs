/*
 * A tempo source returning an integer BPM; Conductor.SetBpmProvider stores one.
 */
namespace Activities
{
	public interface IBpmProvider
	{
		int GetBpm();
	}
}
