// Stand-in for the Unity engine's Input and Screen: no device here, so there are no touches,
// keys or buttons unless a caller (a test or the start) sets them; keys pressed or released
// count as "down"/"up" for the frame that follows, as the engine reports them.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A key that types a character has its code; the others follow from 300, with room
	/// after Keypad1 and Mouse0 for the keys and buttons the scripts count on from them.</summary>
	public enum KeyCode
	{
		Tab = '\t',
		Return = '\r',
		Escape = 27,
		Space = ' ',
		A = 'a',
		C = 'c',
		D = 'd',
		F = 'f',
		J = 'j',
		K = 'k',
		L = 'l',
		M = 'm',
		R = 'r',
		S = 's',
		U = 'u',
		V = 'v',
		W = 'w',
		BackQuote = '`',
		Alpha1 = '1',
		Keypad1 = 300,
		UpArrow = 310,
		DownArrow,
		RightArrow,
		LeftArrow,
		RightAlt,
		LeftAlt,
		Mouse0 = 320
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
		private static Touch[] m_Touches = new Touch[0];

		/// <summary>The touches of this frame (none unless a caller sets them).</summary>
		public static Touch[] touches { get { return (Touch[])m_Touches.Clone(); } set { m_Touches = value ?? new Touch[0]; } }
		public static int touchCount { get { return m_Touches.Length; } }
		public static Touch GetTouch(int index) { return m_Touches[index]; }
		public static Vector3 mousePosition { get; set; }
		public static string inputString { get; set; }

		/// <summary>For callers that stand in for the device: presses (true) or releases (false) a key or mouse button.</summary>
		public static void SetKey(KeyCode key, bool down)
		{
			if (down && held.Add(key)) pressed.Add(key);
			if (!down && held.Remove(key)) released.Add(key);
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		/// <summary>No virtual axes are set up here; a virtual button named after a key is that key.</summary>
		public static float GetAxis(string axisName) { return 0f; }
		public static bool GetButtonDown(string buttonName) { KeyCode key; return System.Enum.TryParse(buttonName, out key) && GetKeyDown(key); }
		public static bool GetButtonUp(string buttonName) { KeyCode key; return System.Enum.TryParse(buttonName, out key) && GetKeyUp(key); }

		/// <summary>Internal: the frame is over, so what was pressed or released is no longer new.</summary>
		internal static void EndFrame()
		{
			pressed.Clear();
			released.Clear();
		}

		internal static void Reset()
		{
			held.Clear();
			EndFrame();
			m_Touches = new Touch[0];
			mousePosition = Vector3.zero;
			inputString = string.Empty;
		}
	}

	public static class Screen
	{
		private static int m_Width = 1280;
		private static int m_Height = 720;

		public static int width { get { return m_Width; } }
		public static int height { get { return m_Height; } }
	}
}
