/*
 * Declares one callback, OnBeat, that takes a tick number.
 */
namespace Activities
{
	public interface IBeatListener
	{
		void OnBeat(int tick);
	}
}
