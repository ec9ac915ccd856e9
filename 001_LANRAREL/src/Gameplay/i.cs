using UnityEngine;

namespace Gameplay
{
	/// <summary>
	/// The keys that walk the local player: a up, b down, c left, d right (arrows or WASD); e and f
	/// tell whether a vertical or a horizontal key is held.
	/// </summary>
	internal static class i
	{
		public static bool a()
		{
			return Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W);
		}

		public static bool b()
		{
			return Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S);
		}

		public static bool c()
		{
			return Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A);
		}

		public static bool d()
		{
			return Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D);
		}

		public static bool e()
		{
			return a() || b();
		}

		public static bool f()
		{
			return c() || d();
		}
	}
}
