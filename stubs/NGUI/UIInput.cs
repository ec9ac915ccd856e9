// Stand-in for the UI widget library's UIInput: an edit field that takes the characters UICamera
// sends it while selected (OnInput), shows its text on its label, sends OnInputChanged(this) to
// its object when typing changes it, and submits on Enter.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum ccc { a }
	public delegate void SubmitHandler(string text);
	public delegate char Validator(string text, char c);

	public UILabel label;
	public int maxChars;
	public string caratChar = "|";
	public ccc type;
	public bool isPassword;
	public Color activeColor;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";
	public SubmitHandler onSubmit;
	public Validator validator;
	[SerializeField] string mText = "";
	[SerializeField] string mDefaultText = "";
	bool mSelected;

	/// <summary>The text the field holds; setting it does not send OnInputChanged.</summary>
	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; if (maxChars > 0 && mText.Length > maxChars) mText = mText.Substring(0, maxChars); UpdateLabel(); }
	}

	/// <summary>Shown on the label while the field is empty and not selected.</summary>
	public string defaultText
	{
		get { return mDefaultText; }
		set { mDefaultText = value ?? ""; UpdateLabel(); }
	}

	void Start()
	{
		if (label == null) label = GetComponentInChildren<UILabel>();
		UpdateLabel();
	}

	void OnSelect(bool isSelected)
	{
		mSelected = isSelected;
		UpdateLabel();
	}

	void OnInput(string input)
	{
		if (!mSelected || !enabled) return;
		string before = mText;
		foreach (char ch in input)
		{
			if (ch == '\b') { if (mText.Length > 0) mText = mText.Substring(0, mText.Length - 1); }
			else if (ch == '\n' || ch == '\r') { Submit(); }
			else if (maxChars <= 0 || mText.Length < maxChars)
			{
				char c = validator != null ? validator(mText, ch) : ch;
				if (c != '\0') mText += c;
			}
		}
		if (mText == before) return;
		UpdateLabel();
		gameObject.SendMessage("OnInputChanged", this, SendMessageOptions.DontRequireReceiver);
	}

	void Submit()
	{
		if (onSubmit != null) onSubmit(mText);
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
	}

	void UpdateLabel()
	{
		if (label == null) return;
		if (mText.Length == 0 && !mSelected) { label.text = mDefaultText; return; }
		label.text = (isPassword ? new string('*', mText.Length) : mText) + (mSelected ? caratChar : "");
	}
}
