// Stand-in for the Unity engine (as the scripts use it): the direction a tween or animation plays in.
namespace UnityEngine
{
	public enum PlayDirection
	{
		Forward,
		Reverse
	}
}
