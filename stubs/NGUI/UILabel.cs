// Stand-in for the UI widget library's UILabel: keeps its text, font and effect settings, and
// wraps the text with its font; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	public string text = "";
	public UIFont font;
	public int lineWidth;
	public int maxLineCount;
	public bool password;
	public bool supportEncoding = true;
	public UIFont.SymbolStyle symbolStyle;
	public Effect effectStyle;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;

	/// <summary>The text as it is shown: masked when a password, wrapped to lineWidth and maxLineCount.</summary>
	public string processedText { get; private set; }

	public void ProcessText()
	{
		string s = text ?? "";
		if (password) s = new string('*', s.Length);
		float scale = transform.localScale.x;
		if (font != null && lineWidth > 0 && scale > 0f)
			font.WrapText(s, out s, lineWidth / scale, maxLineCount > 0 ? maxLineCount : 1000000f, maxLineCount);
		processedText = s;
	}
}
