/*
 * Names the ways songs can be played; None has value 0.
 */
namespace Gameplay
{
	public enum MusicPlayMode
	{
		None,
		SequenceLoop,
		LayBack
	}
}
