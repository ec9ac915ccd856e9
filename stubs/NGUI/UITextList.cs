// Stand-in for the UI widget library's UITextList: the settings of a scrolling text list and the label it writes into.
using UnityEngine;

public class UITextList : MonoBehaviour
{
	public enum jjj { Text, Chat }

	public jjj style;
	public bool supportScrollWheel;
	public UILabel textLabel;
	public float maxWidth;
	public float maxHeight;
	public int maxEntries;
}
