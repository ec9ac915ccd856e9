// Stand-in for the UI widget library's UIPopupList: a list of items and the selected one; a new
// selection shows on the text label and is reported (UIPopupList.current tells which list).
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public enum Position { Auto, Above, Below }
	public delegate void SelectionHandler(string item);

	public static UIPopupList current;

	public List<string> items = new List<string>();
	public UIAtlas atlas;
	public UIFont font;
	public UILabel textLabel;
	public string backgroundSprite;
	public string highlightSprite;
	public Position position;
	public float textScale;
	public Color textColor;
	public Color backgroundColor;
	public Color highlightColor;
	public bool isLocalized;
	public bool isAnimated;
	public Vector2 padding;
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	public SelectionHandler onSelectionChange;
	[SerializeField] string mSelection;

	public string selection
	{
		get { return mSelection; }
		set
		{
			if (mSelection == value) return;
			mSelection = value;
			if (textLabel != null) textLabel.text = value;
			UIPopupList prev = current;
			current = this;
			if (onSelectionChange != null) onSelectionChange(value);
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
			current = prev;
		}
	}
}
