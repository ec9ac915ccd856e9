// Stand-in for the UI widget library's UIScrollBar: a scroll value and a bar size from 0 to 1;
// a change of either calls onChange.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public delegate void ChangeHandler(UIScrollBar sb);

	public UISprite background;
	public UISprite foreground;
	public ChangeHandler onChange;
	[SerializeField] float mScroll;
	[SerializeField] float mSize = 1f;

	public float scrollValue
	{
		get { return mScroll; }
		set { float v = Mathf.Clamp01(value); if (v != mScroll) { mScroll = v; if (onChange != null) onChange(this); } }
	}

	public float barSize
	{
		get { return mSize; }
		set { float v = Mathf.Clamp01(value); if (v != mSize) { mSize = v; if (onChange != null) onChange(this); } }
	}
}
