// Stand-in for the UI widget library's UILabel: keeps its text, font and effect settings; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	public string text = "";
	public UIFont font;
	public int lineWidth;
	public int maxLineCount;
	public bool password;
	public bool supportEncoding;
	public UIFont.SymbolStyle symbolStyle;
	public Effect effectStyle;
	public Color effectColor = Color.black;
	public Vector2 effectDistance;

	/// <summary>Nothing is drawn, so there is no shown text to lay out.</summary>
	public void ProcessText() { }
}
