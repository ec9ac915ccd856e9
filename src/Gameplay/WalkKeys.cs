using UnityEngine;

namespace Gameplay
{
	/// <summary>
	/// The keys that walk the local player: up, down, left and right (arrows or WASD);
	/// IsVerticalHeld and IsHorizontalHeld tell whether a vertical or a horizontal key is held.
	/// </summary>
	internal static class WalkKeys
	{
		public static bool IsUpHeld()
		{
			return Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W);
		}

		public static bool IsDownHeld()
		{
			return Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S);
		}

		public static bool IsLeftHeld()
		{
			return Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A);
		}

		public static bool IsRightHeld()
		{
			return Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D);
		}

		public static bool IsVerticalHeld()
		{
			return IsUpHeld() || IsDownHeld();
		}

		public static bool IsHorizontalHeld()
		{
			return IsLeftHeld() || IsRightHeld();
		}
	}
}
