// Stand-in for the engine-side direction a tween or animation plays in.
namespace UnityEngine
{
	public enum PlayDirection
	{
		Reverse = -1,
		Forward = 1
	}
}
