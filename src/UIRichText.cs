/*
 * Parses a bracket-markup string into coloured text runs, links, sprites and emoticons, lays them
 * out in a clipped, scrollable Width by Height area, and shows only the pieces inside the view.
 * Setting text or calling Append runs Parse, which turns markup into ParsedElement records, and
 * then UpdateUI, which places each record using the shared cursor pos and line height curheight
 * and stores a RenderedElement. UpdateView runs after layout and on every Scroll change. It
 * creates GameObjects for records that meet the view and returns the others to per-kind pools in
 * caches. Clear resets the cursor and sends every child of the panel back to the pools, so the
 * text setter calls it before laying out again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class UIRichText : MonoBehaviour
{
	/// <summary>
	/// Colour for text links when no colour command is active; image records also fall back to it.
	/// </summary>
	public Color32 LinkColor = Color.red;

	public GameObject SpriteTemplate;
	public GameObject LabelTemplate;

	/// <summary>
	/// Size of the visible area: it sizes the collider and clip range in Start, sets the wrap width
	/// and bounds scrolling.
	/// </summary>
	public float Width = 400.0F;
	public float Height = 120.0F;

	/// <summary>
	/// Adds a BoxCollider when there is no collider or the existing one is not a box, so the area
	/// can receive OnSelect, OnScroll and OnDrag. It then soft-clips a UIPanel to Width by Height
	/// around this object's origin. The closing UpdateView creates objects for any text laid out
	/// before Start.
	/// </summary>
	void Start()
	{
		BoxCollider collider = this.collider as BoxCollider;
		if(this.collider == null || collider == null)
			collider = this.gameObject.AddComponent<BoxCollider>();

		collider.size = new Vector3(Width, Height, 0);

		UIPanel panel = this.gameObject.GetComponent<UIPanel>();
		if(panel == null)
			panel = this.gameObject.AddComponent<UIPanel>();

		panel.clipping = UIDrawCall.Clipping.SoftClip;
		panel.clipRange = new Vector4(0, 0, Width, Height);

		UpdateView();
	}
	
	/// <summary>
	/// Output of Parse: one text run or one command, with the colour active when it was read (null
	/// means the label template's colour) and whether it begins a new line.
	/// </summary>
	private class ParsedElement
	{
		public string Text;
		public Color32? Color;
		public ElementKind Kind;
		public string LinkData;
		public bool IsNewLine;
	}
	
	/// <summary>
	/// Maps an image name to its frames; a name found here with at least one sprite becomes an
	/// emoticon rather than a plain atlas sprite.
	/// </summary>
	public IDictionary<string, EmoticonInfo> EmoticonMap { get; set; }

	/// <summary>
	/// Vertical advance per text line; text objects are scaled by it, so sizes measured in font
	/// units are multiplied by it.
	/// </summary>
	public float LineHeight = 30.0F;
	
	/// <summary>
	/// When false, newlines in the input are dropped and text is not wrapped.
	/// </summary>
	public bool Multiline = true;

	/// <summary>
	/// Gates both wheel scrolling and dragging.
	/// </summary>
	public bool supportScrollWheel = true;
	
	private string mtext = string.Empty;
	
	/// <summary>
	/// Inactive, reusable objects per kind; UpdateView and Clear push into it, and CreateObject
	/// pops from it before cloning a template.
	/// </summary>
	private readonly Dictionary<ElementKind, Stack<GameObject>> caches = new Dictionary<ElementKind, Stack<GameObject>>();
	
	/// <summary>
	/// Layout records for everything parsed since the last Clear, in layout order.
	/// </summary>
	private List<RenderedElement> elements = new List<RenderedElement>();
	
	/// <summary>
	/// Created by the first UpdateUI; its origin is the top-left corner of the content, and
	/// scrolling works by moving it.
	/// </summary>
	private Transform panel;
	
	public string text
	{
		get { return mtext; }
		set
		{
			// Equal text is ignored, so no re-layout or pool churn happens.
			if(mtext == value)
				return;
			
			Clear();
			
			mtext = value;
			UpdateUI(Parse(mtext));
			
			// Reading Scroll and writing it back re-clamps the current position against the new
			// content size; the getter needs the panel, hence the check.
			if(panel != null)
				Scroll = Scroll;
			UpdateView();
		}
	}
	
	/// <summary>
	/// Lays out only the new text, continuing from the current cursor and the last active colour,
	/// then scrolls to the bottom, which also runs UpdateView.
	/// </summary>
	public void Append(string text)
	{
		UpdateUI(Parse(text));
		mtext += text;

		ScrollToButtom();
	}
	
	/// <summary>
	/// With Multiline on, the leading newline makes the text start on a fresh line.
	/// </summary>
	public void AppendLine(string text)
	{
		Append("\n" + text);
	}
	
	/// <summary>
	/// Text, cursor and layout records are reset even without a panel; the pools are rebuilt only
	/// once a panel exists.
	/// </summary>
	public void Clear()
	{
		mtext = string.Empty;
		pos = Vector3.zero;
		curheight = LineHeight;
		
		elements.Clear();
		
		if(panel == null)
			return;
		
		// The old stacks can be replaced because every pooled object is a child of the panel and
		// the loop below pushes it again.
		caches[ElementKind.Text] = new Stack<GameObject>();
		caches[ElementKind.TextLink] = new Stack<GameObject>();
		caches[ElementKind.Image] = new Stack<GameObject>();
		caches[ElementKind.LinkImage] = new Stack<GameObject>();
		caches[ElementKind.Emoticon] = new Stack<GameObject>();
		caches[ElementKind.LinkEmoticon] = new Stack<GameObject>();
		
		foreach(Transform child in panel)
		{
			NGUITools.SetActive(child.gameObject, false);
			
			// The kind is recovered from the components CreateObject added: a UILabel means text,
			// LinkEvent means a link, and AnimatedEmoticon means an emoticon.
			bool isLabel = child.GetComponent<UILabel>() != null;
			bool isLink = child.GetComponent<LinkEvent>() != null;
			bool isAnimated = child.GetComponent<AnimatedEmoticon>() != null;
			
			if(isLabel && !isLink)
				caches[ElementKind.Text].Push(child.gameObject);
			
			else if(isLabel && isLink)
				caches[ElementKind.TextLink].Push(child.gameObject);
			
			else if(!isAnimated && !isLink)
				caches[ElementKind.Image].Push(child.gameObject);
			
			else if(!isAnimated && isLink)
				caches[ElementKind.LinkImage].Push(child.gameObject);
			
			else if(isAnimated && !isLink)
				caches[ElementKind.Emoticon].Push(child.gameObject);
			
			else
				caches[ElementKind.LinkEmoticon].Push(child.gameObject);
		}
	}
	
	/// <summary>
	/// Splits the string into text runs and commands in one pass; characters between an opening
	/// bracket and the next closing bracket collect in buffer and go to ParseCmd. Returns null for
	/// null or empty input, which UpdateUI ignores.
	/// </summary>
	private IEnumerable<ParsedElement> Parse(string str)
	{
		if(string.IsNullOrEmpty(str))
			return null;
		
		// Every line-break form becomes a single newline, so CRLF gives one break, not two.
		str = str.Replace("\r\n", "\n").Replace("\n\r", "\n").Replace("\r", "\n");
		
		List<ParsedElement> elements = new List<ParsedElement>();
		StringBuilder buffer = new StringBuilder();
		
		// isStartOfCmd is true while inside brackets; newline marks that the next emitted element
		// starts a new line.
		bool isStartOfCmd = false;
		bool newline = false;
		
		for(int i = 0; i < str.Length; i++)
		{
			char c = str[i];
			switch(c)
			{
				case '[':
					// Inside a command, a bracket pair escapes a literal: "[[[]]" yields "[" and
					// "[[]]]" yields "]". The escaped character lands at buffer[0], so the closing
					// bracket keeps the buffer as text. The length check keeps str[i + 2] in
					// range.
					if(isStartOfCmd)
					{
						if(i < str.Length - 2 && str[i + 2] == ']')
						{
							if(str[i + 1] == ']')
							{
								buffer.Append(']');
								i += 2;
							}
							else if(str[i + 1] == '[')
							{
								buffer.Append('[');
								i += 2;
							}
							else
							{
								buffer.Append(c);
							}
						}
						else
						{
							buffer.Append(c);
						}
					}
					else
					{
						// Pending text is flushed under the current colour before the command can
						// change it.
						if(buffer.Length > 0)
						{
							AddTextElement(elements, buffer.ToString(), newline);
							buffer.Remove(0, buffer.Length);
							
							newline = false;
						}
						
						isStartOfCmd = true;
					}
					break;
				
				case ']':
					if(isStartOfCmd)
					{
						// An empty command such as "[]" is dropped; a buffer that starts with an
						// escaped bracket stays as text.
						if(buffer.Length > 0 && buffer[0] != '[' && buffer[0] != ']')
						{
							bool isColor;
							ParsedElement element = ParseCmd(buffer.ToString(), out isColor);
							// Colour commands only change the shared color field and emit nothing.
							// A command ParseCmd does not recognise is wrapped back in its
							// brackets and stays visible as text.
							if(isColor || element != null)
							{
								if(!isColor)
								{
									element.Color = color;
									element.IsNewLine = newline;
									
									elements.Add(element);
									newline = false;
								}
								
								buffer.Remove(0, buffer.Length);
							}
							else
							{
								buffer.Insert(0, '[');
								buffer.Append(']');
							}
						}
						
						isStartOfCmd = false;
					}
					else
					{
						buffer.Append(c);
					}
					break;
				
				// A newline flushes the buffer even when it is empty, so a blank line still yields
				// an element that moves the cursor down. It also ends an open command, whose
				// characters are then emitted as plain text without the opening bracket. With
				// Multiline off, the newline is simply dropped.
				case '\n':
					if(Multiline)
					{
						AddTextElement(elements, buffer.ToString(), newline);
						buffer.Remove(0, buffer.Length);
						
						newline = true;
						isStartOfCmd = false;
					}
					break;
				
				default:
					buffer.Append(c);
					break;
			}
		}
		
		// Leftover text, including an unclosed command, is emitted as plain text.
		if(buffer.Length > 0)
			AddTextElement(elements, buffer.ToString(), newline);
		
		return elements;
	}
	
	/// <summary>
	/// Appends str to the previous element when that element is a text run on the same line with a
	/// matching colour, counting null and white as equal. Returns true only when a new element was
	/// added.
	/// </summary>
	private bool AddTextElement(List<ParsedElement> list, string str, bool newline)
	{
		ParsedElement lastest = null;
		if(!newline && list.Count > 0 && (lastest = list[list.Count - 1]).Kind == ElementKind.Text)
		{
			if(lastest.Color.Equals(color) ||
			   (lastest.Color == null && color == Color.white) ||
			   (lastest.Color == Color.white && color == null))
			{
				lastest.Text += str;
				return false;
			}
		}
		
		list.Add(new ParsedElement
		         {
			Text = str,
			Kind = ElementKind.Text,
			IsNewLine = newline,
			Color = color
		});
		
		return true;
	}
	
	/// <summary>
	/// True when str names an emoticon or a sprite in the sprite template's atlas; emoticon names
	/// are checked first.
	/// </summary>
	private bool HasImage(string str)
	{
		return (EmoticonMap != null && EmoticonMap.ContainsKey(str)) ||
			(SpriteTemplate != null && SpriteTemplate.GetComponent<UISprite>().atlas.spriteList.Find(i => i.name == str) != null);
	}
	
	/// <summary>
	/// Parses hex digits into the shared color field. More than six digits puts the top byte in
	/// alpha; otherwise alpha is opaque. E.g. "FF8000" gives (255, 128, 0, 255), and "80FF0000"
	/// gives alpha 128 with red 255. On failure it logs and leaves color unchanged.
	/// </summary>
	private bool ParseColor(string str)
	{
		uint colorcode;
		if(!uint.TryParse(str, System.Globalization.NumberStyles.AllowHexSpecifier, null, out colorcode))
		{
			Debug.LogError("UIRichText Parse Color Error ---> " + str);
			return false;
		}
		
		byte a = str.Length > 6 ? (byte)(colorcode >> 24) : (byte)0xFF;
		byte r = (byte)((colorcode >> 16) & 0xFF);
		byte g = (byte)((colorcode >> 8) & 0xFF);
		byte b = (byte)((colorcode >> 0) & 0xFF);
		
		color = new Color32(r, g, b, a);
		
		return true;
	}
	
	/// <summary>
	/// Splits at the first space into visible text and link data, both trimmed: "Help open:help"
	/// gives Text "Help" and LinkData "open:help". Fails when the text part is empty, as in "
	/// data".
	/// </summary>
	private static bool ParseLink(string str, ParsedElement result)
	{
		int index = str.IndexOf(' ');
		if(index == -1)
		{
			result.Text = str.Trim();
			result.LinkData = string.Empty;
		}
		else
		{
			result.Text = str.Substring(0, index).Trim();
			result.LinkData = str.Substring(index + 1).Trim();
		}
		
		return !string.IsNullOrEmpty(result.Text);
	}
	
	private ParsedElement ParseCmd(string cmd, out bool is_color)
	{
		is_color = false;
		
		if(string.IsNullOrEmpty(cmd))
			return null;
		
		ParsedElement element = new ParsedElement();
		
		switch(cmd[0])
		{
			case '^':
				is_color = ParseColor(cmd.Substring(1));
				return null;
			
			case '-':
				color = null;
				is_color = true;
				return null;
			
			case '@':
				if(ParseLink(cmd.Substring(1), element))
				{
					element.Kind = ElementKind.TextLink;
					return element;
				}
				break;
			
			case '#':
				if(ParseLink(cmd.Substring(1), element) && HasImage(element.Text))
				{
					EmoticonInfo emoticon;
					// An emoticon needs at least one frame; otherwise the name is drawn as a plain
					// atlas sprite.
					if(EmoticonMap != null && EmoticonMap.TryGetValue(element.Text, out emoticon) && emoticon.Sprites.Length > 0)
					{
						element.Kind = ElementKind.LinkEmoticon;
					}
					else
					{
						element.Kind = ElementKind.LinkImage;
					}
					return element;
				}
				break;
			
			default:
				int index = cmd.IndexOf(' ');
				if(index == -1)
				{
					if(HasImage(cmd))
					{
						element.Text = cmd;
						
						EmoticonInfo emoticon;
						if(EmoticonMap != null && EmoticonMap.TryGetValue(element.Text, out emoticon) && emoticon.Sprites.Length > 0)
						{
							element.Kind = ElementKind.Emoticon;
						}
						else
						{
							element.Kind = ElementKind.Image;
						}
						return element;
					}
					
					if(is_color = ParseColor(cmd))
						return null;
				}
				else
				{
					// A command that contains a space is understood only as "color <value>".
					switch(cmd.Substring(0, index))
					{
						case "color":
							string color = cmd.Substring(index + 1);
							if(color == "default")
							{
								this.color = null;
								is_color = true;
								return null;
							}
							
							is_color = ParseColor(cmd.Substring(index + 1));
							return null;
					}
				}
				break;
		}
		
		Debug.LogError("UIRichText Parse Command Failed:" + cmd);
		return null;
	}
	
	/// <summary>
	/// Places each parsed element after the current cursor, creating the panel on first use with
	/// its origin at the top-left corner of the view. Only layout records are produced here;
	/// objects appear when UpdateView runs.
	/// </summary>
	private void UpdateUI(IEnumerable<ParsedElement> elements)
	{
		if(elements == null)
			return;
		
		if(panel == null)
		{
			GameObject panelObj = new GameObject("UIRichTextPanel");
			panel = panelObj.transform;
			panel.parent = this.transform;
			panel.localPosition = new Vector3(-Width / 2, Height / 2, 0);
			panel.localScale = new Vector3(1, 1, 1);
			panel.localRotation = new Quaternion();
			panel.localEulerAngles = new Vector3();
		}
		
		foreach(ParsedElement element in elements)
		{
			// A new line starts below the tallest item of the current line, and the line height
			// goes back to LineHeight.
			if(element.IsNewLine)
			{
				pos.x = 0;
				pos.y -= curheight;
				curheight = LineHeight;
			}

			switch(element.Kind)
			{
				case ElementKind.Text:
					if(!string.IsNullOrEmpty(element.Text))
					{
						string[] lines = element.Text.Split('\n');
						foreach(string line in lines)
							pos = CreatText(line, element.Color);
					}
					break;
					
				case ElementKind.TextLink:
					pos = CreatTextLink(element);
					break;
				
				case ElementKind.Image:
				case ElementKind.LinkImage:
				case ElementKind.Emoticon:
				case ElementKind.LinkEmoticon:
					pos = CreatImage(element);
					break;
			}
		}
	}
	
	/// <summary>
	/// Width is the cursor's x on the last line, not the widest line; height is LineHeight/2 plus
	/// the distance the cursor has moved down.
	/// </summary>
	public Vector2 Size { get { return new Vector2(pos.x, LineHeight / 2 - pos.y); } }
	
	/// <summary>
	/// Scroll is in view terms: x is 0 when the content's left edge is at the view's left, and y is
	/// the panel's y, which is Height/2 when the content's top is at the view's top.
	/// </summary>
	public Vector2 Scroll
	{
		get
		{
			return new Vector2(panel.localPosition.x + Width / 2, panel.localPosition.y);
		}
		
		set
		{
			if(panel == null)
				return;
			
			// curw is the cursor x on the last line, and curh is the total content height
			// including the current line.
			float curw = pos.x;
			float curh = curheight - pos.y;
		
			// NaN for an axis leaves that axis where it is; ScrollToButtom and ScrollToRight rely
			// on this and on the clamp turning MaxValue or MinValue into the limit.
			if(!float.IsNaN(value.x))
			{
				// Content narrower than the view does not scroll sideways; otherwise x stays
				// between Width - curw and 0, e.g. Width 400 and curw 600 allow -200 to 0.
				if(curw < Width)
				{
					value.x = 0;
				}
				else
				{
					float limitmax = 0;
					float limitmin = Width - curw;
					
					if(value.x < limitmin)
						value.x = limitmin;
		
					if(value.x > limitmax)
						value.x = limitmax;
				}
			}
			
			if(!float.IsNaN(value.y))
			{
				// Short content is pinned to the top, or to the bottom with ScrollTopAlign off.
				// Otherwise y stays between Height/2 and curh - Height/2, e.g. Height 120 and curh
				// 300 allow 60 to 240, where 240 puts the last line at the bottom edge.
				if(curh < Height)
				{
					value.y = ScrollTopAlign ? Height / 2 : curh - Height / 2;
				}
				else
				{
					float limitmax = curh - Height / 2;
					float limitmin = Height / 2;
					
					if(value.y < limitmin)
						value.y = limitmin;
		
					if(value.y > limitmax)
						value.y = limitmax;
				}
			}
			
			// Only x is shifted back by Width/2 when stored, the inverse of the getter.
			panel.localPosition = new Vector3(float.IsNaN(value.x) ? panel.localPosition.x : value.x - Width / 2,
											  float.IsNaN(value.y) ? panel.localPosition.y : value.y,
											  0);
			
			UpdateView();
		}
	}
	
	/// <summary>
	/// Decides where content shorter than the view sits.
	/// </summary>
	public bool ScrollTopAlign = true;
	
	public void ScrollToButtom()
	{
		Scroll = new Vector2(float.NaN, float.MaxValue);
	}
	
	public void ScrollToRight()
	{
		Scroll = new Vector2(float.MinValue, float.NaN);
	}

	protected float mScroll = 0f;
	protected bool mSelected = false;

	/// <summary>
	/// Layout cursor in panel space: x grows to the right, and y is 0 on the first line and drops
	/// by each line's height.
	/// </summary>
	private Vector3 pos;
	/// <summary>
	/// Height of the line being filled: LineHeight, or more when a taller image was placed on it.
	/// </summary>
	private float curheight;

	/// <summary>
	/// Colour set by the last colour command, null for the default; it persists across Parse calls
	/// and Clear does not reset it.
	/// </summary>
	private Color32? color;

	/// <summary>
	/// Wheel scrolling works only while NGUI has this object selected.
	/// </summary>
	private void OnSelect(bool selected)
	{
		mSelected = selected;
	}

	/// <summary>
	/// Each wheel unit moves four lines, e.g. val 0.1 with LineHeight 30 moves 12; a positive val
	/// lowers the panel, revealing earlier lines.
	/// </summary>
	private void OnScroll(float val)
	{
		if(panel != null && mSelected && supportScrollWheel)
		{
			Scroll = new Vector2(float.NaN, panel.localPosition.y - val * LineHeight * 4);
		}
	}
	
	/// <summary>
	/// A drag moves the content by delta.y directly, clamped by the Scroll setter.
	/// </summary>
	public void OnDrag(Vector2 delta)
	{
		if(panel == null || !supportScrollWheel)
			return;
		
		Scroll = new Vector2(float.NaN, panel.localPosition.y + delta.y);
	}
	
	/// <summary>
	/// Reuses a pooled object of the kind when there is one. Otherwise it clones the matching
	/// template, parents it to the panel and adds the components Clear later uses to sort it: a
	/// widget collider and LinkEvent for links, and AnimatedEmoticon for emoticons.
	/// </summary>
	private UnityEngine.GameObject CreateObject(ElementKind type)
	{
		GameObject gameobj = null;
		
		Stack<GameObject> cache = null;
		if(caches.TryGetValue(type, out cache) && cache.Count > 0)
			gameobj = cache.Pop();
		
		if(gameobj == null)
		{
			switch(type)
			{
				case ElementKind.Text:
					gameobj = Instantiate(LabelTemplate);
					break;
					
				case ElementKind.TextLink:
					gameobj = Instantiate(LabelTemplate);
					break;
				
				case ElementKind.Image:
					gameobj = Instantiate(SpriteTemplate);
					break;
				
				case ElementKind.LinkImage:
				case ElementKind.Emoticon:
					gameobj = Instantiate(SpriteTemplate);
					break;
				
				case ElementKind.LinkEmoticon:
					gameobj = Instantiate(SpriteTemplate);
					break;
			}
			
			gameobj.transform.parent = panel;
			
			if(type == ElementKind.TextLink || type == ElementKind.LinkImage || type == ElementKind.LinkEmoticon)
			{
				NGUITools.AddWidgetCollider(gameobj);
				gameobj.AddComponent<LinkEvent>().UIRichText = this;
			}
			
			if(type == ElementKind.Emoticon || type == ElementKind.LinkEmoticon)
			{
				gameobj.AddComponent<AnimatedEmoticon>();
			}
		}
		
		// Pooled objects were deactivated, so they are switched back on.
		NGUITools.SetActive(gameobj, true);

		UIWidget widget;
		if(type == ElementKind.Text || type == ElementKind.TextLink)
			widget = gameobj.GetComponent<UILabel>();
		
		else
			widget = gameobj.GetComponent<UISprite>();
		
		// A top-left pivot makes the widget's position match the corner used during layout.
		widget.pivot = UIWidget.Pivot.TopLeft;
		
		return gameobj;
	}
	
	/// <summary>
	/// With a dynamic font, every occurrence of a character the font lacks becomes '?'.
	/// </summary>
	private string ReplaceChar(UIFont fnt, string text)
	{
		if(fnt.dynamicFont != null)
		{
			for(int i = 0; i < text.Length; i++)
				if(!fnt.dynamicFont.HasCharacter(text[i]))
					text = text.Replace(text[i], '?');
		}
		return text;
	}
	
	/// <summary>
	/// Lays out one text run from the cursor and returns the new cursor. In Multiline mode,
	/// WrapText keeps what fits in the remaining width, converted to font units by dividing by
	/// LineHeight. The rest, found by removing that many characters, is laid out recursively from
	/// the start of the next line.
	/// </summary>
	private Vector3 CreatText(string str, Color32? color)
	{
		// A null colour falls back to the label template's colour.
		RenderedElement ev = new RenderedElement{ Color = (color != null ? (Color)color.Value
		                                           : LabelTemplate.GetComponent<UILabel>().color)};
		
		UIFont font = LabelTemplate.GetComponent<UILabel>().font;
		str = ReplaceChar(font, str);
		
		ev.Scale = new Vector3(LineHeight, LineHeight, 1);
		
		if(curheight < LineHeight)
			curheight = LineHeight;
		
		string content;
		if(Multiline)
			font.WrapText(str, out content, (Width - pos.x) / LineHeight, LineHeight, 1);
		
		else
			content = str;
		
		ev.Text = content;
		
		// Printed size is in font units; multiplying by LineHeight gives panel units, matching the
		// scale applied to the label.
		Vector2 size = font.CalculatePrintedSize(content, false, UIFont.SymbolStyle.Colored);
		size.x *= LineHeight;
		size.y *= LineHeight;
		
		ev.Position = pos;
		ev.Size2 = size;
		
		pos.x += size.x;
		
		elements.Add(ev);
		
		if(Multiline)
		{
			str = str.Remove(0, content.Length);
			if(str.Length >= 1)
			{
				pos = new Vector3(0, pos.y - curheight, 0);
				curheight = LineHeight;
				
				pos = CreatText(str, color);
			}
		}
		
		return pos;
	}
	
	/// <summary>
	/// Lays out a text link as one unbroken piece: if it does not fit in the rest of the line, it
	/// moves whole to the next line, and its size is always that of the full text.
	/// </summary>
	private Vector3 CreatTextLink(ParsedElement data)
	{
		RenderedElement ev = new RenderedElement	{
			Kind = ElementKind.TextLink,
			Text = data.Text,
			LinkData = data.LinkData,
			Color = data.Color != null ? data.Color.Value : LinkColor
		};
		
		ev.Scale = new Vector3(LineHeight, LineHeight, 1);
		
		if(curheight < LineHeight)
			curheight = LineHeight;
		
		UIFont font = LabelTemplate.GetComponent<UILabel>().font;
		data.Text = ReplaceChar(font, data.Text);
		
		Vector2 size = font.CalculatePrintedSize(data.Text, false, UIFont.SymbolStyle.Colored);
		size.x *= LineHeight;
		size.y *= LineHeight;
		
		if(Multiline)
		{
			string content;
			font.WrapText(data.Text, out content, (Width - pos.x) / LineHeight, LineHeight, 1);
			
			if(content.Length < data.Text.Length)
			{
				pos = new Vector3(0, pos.y - curheight, 0);
				curheight = LineHeight;
			}
		}
		
		ev.Position = pos;
		ev.Size2 = size;
		elements.Add(ev);
		
		pos.x += size.x;
		return pos;
	}
	
	/// <summary>
	/// Lays out an image or emoticon at its sprite's outer size, using the first frame for
	/// emoticons. It first wraps to a new line when it would pass Width, and it raises curheight so
	/// the next line starts below it.
	/// </summary>
	private Vector3 CreatImage(ParsedElement data)
	{
		RenderedElement ev = new RenderedElement	{
			Kind = data.Kind,
			Text = data.Text,
			LinkData = data.LinkData,
			Color = data.Color != null ? data.Color.Value : LinkColor
		};
		
		UIAtlas.Sprite sp = null;
		switch(ev.Kind)
		{
			case ElementKind.Image:
			case ElementKind.LinkImage:
				sp = SpriteTemplate.GetComponent<UISprite>().atlas.GetSprite(data.Text);
				break;
				
			case ElementKind.Emoticon:
			case ElementKind.LinkEmoticon:
				sp = SpriteTemplate.GetComponent<UISprite>().atlas.GetSprite(EmoticonMap[ev.Text].Sprites[0]);
				break;
		}
		
		float w = sp.outer.width;
		float h = sp.outer.height;
		
		if(Multiline && pos.x + w > Width)
			pos = new Vector3(0, pos.y - curheight, 0);
		
		ev.Position = pos;
		
		pos.x += w;
		
		if(curheight < h)
			curheight = h;
		
		ev.Size2 = new Vector2(w, h);
		
		elements.Add(ev);
		
		return pos;
	}
	
	/// <summary>
	/// Turns a layout record into a live object, taken from the pool or a template, and stores it
	/// in Instance.
	/// </summary>
	private void CreateElement(RenderedElement e)
	{
		GameObject gameobj = CreateObject(e.Kind);
		Transform trans = gameobj.transform;
		trans.localPosition = e.Position;
		trans.localScale = e.Scale;
		switch(e.Kind)
		{
			case ElementKind.Text:
			case ElementKind.TextLink:
				UILabel label = gameobj.GetComponent<UILabel>();
				label.text = e.Text;
				label.color = e.Color;
				break;
				
			case ElementKind.Image:
			case ElementKind.LinkImage:
				UISprite sprite = gameobj.GetComponent<UISprite>();
				sprite.spriteName = e.Text;
				sprite.MakePixelPerfect();
				break;
			
			case ElementKind.Emoticon:
			case ElementKind.LinkEmoticon:
				UISprite asprite = gameobj.GetComponent<UISprite>();
				EmoticonInfo emoticon = EmoticonMap[e.Text];
				asprite.spriteName = emoticon.Sprites[0];
				// Animation is enabled only with more than one frame and one duration per frame;
				// otherwise it is disabled, because a pooled object may still have it enabled from
				// earlier use.
				if(emoticon.FrameDurations != null && emoticon.FrameDurations.Length == emoticon.Sprites.Length && emoticon.Sprites.Length > 1)
				{
					asprite.GetComponent<AnimatedEmoticon>().Emoticon = emoticon;
					asprite.GetComponent<AnimatedEmoticon>().enabled = true;
				}
				else
				{
					asprite.GetComponent<AnimatedEmoticon>().enabled = false;
				}
				asprite.MakePixelPerfect();
				break;
		}
		
		if(e.Kind == ElementKind.TextLink || e.Kind == ElementKind.LinkImage || e.Kind == ElementKind.LinkEmoticon)
		{
			// The box is in the object's local space. Text links are scaled by LineHeight, so
			// their size is divided by it, and the centre is offset right and down by half the
			// size from the top-left pivot. Sprites use a unit box placed the same way.
			BoxCollider box = gameobj.GetComponent<BoxCollider>();
			if(e.Kind == ElementKind.TextLink)
			{
				Vector2 size = e.Size2 / LineHeight;
				box.center = new Vector3(size.x / 2, - size.y / 2, -3);
				box.size = new Vector3(size.x, size.y, 0);
			}
			else
			{
				box.center = new Vector3(0.5f, - 0.5f, -3);
				box.size = new Vector3(1, 1, 0);
			}
			
			// Link data is set on every use, since pooled link objects keep the previous value.
			LinkEvent e2 = gameobj.GetComponent<LinkEvent>();
			e2.LinkData = e.LinkData;
		}
		
		e.Instance = gameobj;
	}
	
	/// <summary>
	/// Raised through OnLinkCilck with the clicked object and its link data.
	/// </summary>
	public event Action<GameObject, string> LinkCilck;
	
	public void OnLinkCilck(GameObject go, string data)
	{
		if(LinkCilck != null)
			LinkCilck(go, data);
	}
	
	/// <summary>
	/// Compares each record with the view rectangle in content space, where y is measured downward.
	/// At rest the panel sits at (-Width/2, Height/2), so the view covers 0 to Width and 0 to
	/// Height; with the panel at y 240 and Height 120 it covers 180 to 300. Records entering the
	/// view get objects, records leaving it return theirs to the pool, and the rest are left alone.
	/// </summary>
	private void UpdateView()
	{
		if(panel == null)
			return;
		
		Vector3 v = panel.localPosition;
		Rect panelrect = new Rect(-v.x - Width / 2, v.y - Height / 2, Width, Height);
		
		foreach(RenderedElement element in elements)
		{
			Rect elementrect = new Rect(element.Position.x, - element.Position.y, element.Size2.x, element.Size2.y);
			
			// The comparisons are strict, so an element that only touches the view edge counts as
			// outside.
			bool isintersect = elementrect.xMin < panelrect.xMax && elementrect.xMax > panelrect.xMin && elementrect.yMin < panelrect.yMax && elementrect.yMax > panelrect.yMin;
			if(element.Instance == null)
			{
				if(isintersect)
					CreateElement(element);
			}
			else if(!isintersect)
			{
				NGUITools.SetActive(element.Instance, false);
				
				Stack<GameObject> cache = null;
				if(!caches.TryGetValue(element.Kind, out cache))
				{
					cache = new Stack<GameObject>();
					caches[element.Kind] = cache;
				}
				cache.Push(element.Instance);
				element.Instance = null;
			}
		}
	}
	
	/// <summary>
	/// Frames of an emoticon: Sprites[0] gives its size and still image, and FrameDurations is used
	/// only when it has one entry per frame.
	/// </summary>
	public struct EmoticonInfo
	{
		public string[] Sprites;
		public int[] FrameDurations;
	}
	
	private enum ElementKind
	{
		Text,
		TextLink,
		Image,
		LinkImage,
		Emoticon,
		LinkEmoticon
	}
	
	/// <summary>
	/// Layout result of one piece: Position is its top-left corner in panel space, Size2 its size
	/// in panel units, and Instance the live object, or null while off-screen.
	/// </summary>
	private class RenderedElement
	{
		public ElementKind Kind;
		public string Text;
		public string LinkData;
		public Color32 Color;
		
		public Vector3 Position;
		public Vector3 Scale;
		public Vector2 Size2;
		
		public GameObject Instance;
	}
}
