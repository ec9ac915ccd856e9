// Stand-in for the UI widget library's UIFont: measures and wraps text in line-height units
// (a narrow character is half a line high wide, a wide one a full line); nothing is drawn.
using System.Text;
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle { None, Uncolored, Colored }

	public Font dynamicFont;
	public Material material;

	public bool isDynamic { get { return dynamicFont != null; } }

	static float CharWidth(char c) { return c < '\u2e80' ? 0.5f : 1f; }

	/// <summary>Length of a colour tag such as [ff0000] or [-] at index i, or 0.</summary>
	static int TagLength(string text, int i)
	{
		if (text[i] != '[') return 0;
		if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']') return 3;
		if (i + 7 < text.Length && text[i + 7] == ']')
		{
			for (int k = 1; k < 7; ++k)
				if (!System.Uri.IsHexDigit(text[i + k])) return 0;
			return 8;
		}
		return 0;
	}

	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		float width = 0f, line = 0f;
		int lines = 1;
		for (int i = 0; i < text.Length; ++i)
		{
			int tag = encoding ? TagLength(text, i) : 0;
			if (tag > 0) { i += tag - 1; continue; }
			if (text[i] == '\n') { ++lines; line = 0f; continue; }
			line += CharWidth(text[i]);
			if (line > width) width = line;
		}
		return new Vector2(width, lines);
	}

	/// <summary>Breaks the text into lines no wider than maxWidth, at most maxLineCount lines
	/// (0: no limit) and no more than maxHeight lines; finalText holds what fits. True if all fits.</summary>
	public bool WrapText(string text, out string finalText, float maxWidth, float maxHeight, int maxLineCount)
	{
		StringBuilder sb = new StringBuilder();
		int maxLines = Mathf.Max(1, Mathf.FloorToInt(maxHeight));
		if (maxLineCount > 0 && maxLineCount < maxLines) maxLines = maxLineCount;
		int lines = 1;
		float line = 0f;
		int i = 0;
		for (; text != null && i < text.Length; ++i)
		{
			char c = text[i];
			float w = c == '\n' ? 0f : CharWidth(c);
			if (c == '\n' || (line + w > maxWidth && line > 0f))
			{
				if (lines == maxLines)
				{
					// A leading line break is taken, so a caller that wraps the rest goes on.
					if (i == 0 && c == '\n') { sb.Append(c); ++i; }
					break;
				}
				++lines;
				line = 0f;
				sb.Append('\n');
				if (c == '\n') continue;
			}
			line += w;
			sb.Append(c);
		}
		finalText = sb.ToString();
		return text == null || i == text.Length;
	}
}
