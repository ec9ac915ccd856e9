// Stand-in for the Unity engine's immediate-mode GUI and GUI elements: they keep their settings
// and draw nothing; no GUI events happen, so buttons are never clicked and fields keep their text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType
	{
		KeyDown,
		Repaint
	}

	public enum FocusType
	{
		Passive
	}

	public sealed class Event
	{
		public EventType type { get; set; }
		public KeyCode keyCode { get; set; }
		public bool control { get; set; }

		/// <summary>The GUI event being handled: no event happens here, so a repaint.</summary>
		public static Event current { get { return new Event { type = EventType.Repaint }; } }
	}

	public class GUIContent
	{
		public string text { get; set; }

		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyle
	{
		public int fontSize { get; set; }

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
		private readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle style;
			if (!styles.TryGetValue(styleName, out style)) styles[styleName] = style = new GUIStyle();
			return style;
		}
	}

	public class TextEditor
	{
		public int pos { get; set; }
		public int selectPos { get; set; }
	}

	public static class GUIUtility
	{
		private static readonly Dictionary<int, object> states = new Dictionary<int, object>();
		private static int nextControlId;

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
		private static string focusedControl = string.Empty;

		public static GUISkin skin { get; set; }

		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
		public static string TextField(Rect position, string text) { return text; }

		public static void SetNextControlName(string name) { }
		public static string GetNameOfFocusedControl() { return focusedControl; }
		public static void FocusControl(string name) { focusedControl = name ?? string.Empty; }

		static GUI() { skin = new GUISkin(); }
	}

	public class Font : Object
	{
		/// <summary>A font made on the fly from the system's fonts has every character.</summary>
		public bool HasCharacter(char c) { return true; }
	}

	public class GUIElement : Behaviour
	{
		/// <summary>Nothing is drawn, so an element covers no screen.</summary>
		public Rect GetScreenRect() { return new Rect(); }
	}

	public sealed class GUIText : GUIElement
	{
		public string text { get; set; }
		public Material material { get; set; }
		public Font font { get; set; }
		public int fontSize { get; set; }
		public Vector2 pixelOffset { get; set; }

		public GUIText() { material = new Material((Shader)null); }
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Rect pixelInset { get; set; }
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; }
	}
}
