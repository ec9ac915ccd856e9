// Stand-in for the Unity engine's immediate-mode GUI and GUI elements: they keep their settings
// and draw nothing; no GUI events happen, so buttons are never clicked and fields keep their text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0,
		MouseUp = 1,
		MouseDrag = 3,
		KeyDown = 4,
		KeyUp = 5,
		Repaint = 7,
		Layout = 8
	}

	public enum FocusType
	{
		Native,
		Keyboard,
		Passive
	}

	public sealed class Event
	{
		public EventType type { get; set; }
		public KeyCode keyCode { get; set; }
		public bool control { get; set; }
		public char character { get; set; }
		public Vector2 mousePosition { get; set; }

		/// <summary>The GUI event being handled: no event happens here, so a repaint.</summary>
		public static Event current { get { return new Event { type = EventType.Repaint }; } }

		public void Use() { }
	}

	public class GUIContent
	{
		public string text { get; set; }
		public Texture image { get; set; }
		public string tooltip { get; set; }

		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyle
	{
		public int fontSize { get; set; }
		public bool wordWrap { get; set; }
		public Font font { get; set; }

		/// <summary>Nothing is drawn, so the size is reckoned: half the font size a character wide, one font size high.</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			float size = fontSize > 0 ? fontSize : 12f;
			return new Vector2((content.text ?? string.Empty).Length * size * 0.5f, size);
		}

		public Vector2 CalcScreenSize(Vector2 contentSize) { return contentSize; }
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle label { get; set; }
		public GUIStyle textField { get; set; }
		public GUIStyle button { get; set; }
		public GUIStyle box { get; set; }

		public GUISkin() { label = new GUIStyle(); textField = new GUIStyle(); button = new GUIStyle(); box = new GUIStyle(); }
	}

	public class TextEditor
	{
		public string content { get; set; }
		public int pos { get; set; }
		public int selectPos { get; set; }

		public void MoveTextEnd() { }
		public void SelectNone() { }
	}

	public static class GUIUtility
	{
		private static readonly Dictionary<int, object> states = new Dictionary<int, object>();
		private static int nextControlId;

		public static int hotControl { get; set; }
		public static int keyboardControl { get; set; }

		public static int GetControlID(FocusType focus) { return ++nextControlId; }

		public static object GetStateObject(Type t, int controlID)
		{
			object state;
			if (!states.TryGetValue(controlID, out state) || state.GetType() != t) states[controlID] = state = Activator.CreateInstance(t);
			return state;
		}
	}

	public static class GUI
	{
		private static string nextControlName;
		private static string focusedControl = string.Empty;

		public static GUISkin skin { get; set; }
		public static Color color { get; set; }
		public static bool enabled { get; set; }
		public static int depth { get; set; }

		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Box(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
		public static string TextField(Rect position, string text) { ConsumeName(); return text; }
		public static string TextField(Rect position, string text, GUIStyle style) { ConsumeName(); return text; }
		public static void DrawTexture(Rect position, Texture image) { }

		public static void SetNextControlName(string name) { nextControlName = name; }
		public static string GetNameOfFocusedControl() { return focusedControl; }
		public static void FocusControl(string name) { focusedControl = name ?? string.Empty; }

		private static void ConsumeName() { nextControlName = null; }

		static GUI()
		{
			skin = new GUISkin();
			color = Color.white;
			enabled = true;
		}
	}

	public class Font : Object
	{
		public Material material { get; set; }

		/// <summary>A font made on the fly from the system's fonts has every character.</summary>
		public bool HasCharacter(char c) { return true; }
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public enum TextAlignment
	{
		Left,
		Center,
		Right
	}

	public class GUIElement : Behaviour
	{
		public Rect GetScreenRect() { return new Rect(); }
	}

	public sealed class GUIText : GUIElement
	{
		public string text { get; set; }
		public Material material { get; set; }
		public Font font { get; set; }
		public int fontSize { get; set; }
		public Vector2 pixelOffset { get; set; }
		public Color color { get; set; }
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }

		public GUIText() { material = new Material((Shader)null); }
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; }
		public Rect pixelInset { get; set; }
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; }
		public Color color { get; set; }
		public Font font { get; set; }
		public int fontSize { get; set; }
		public float characterSize { get; set; }
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
	}
}
