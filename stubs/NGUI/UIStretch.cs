// Stand-in for the UI widget library's UIStretch: scales its object to cover the screen (style d: both ways).
using UnityEngine;

public class UIStretch : MonoBehaviour
{
	public enum StretchStyle { None, d }

	public StretchStyle style;

	void Update()
	{
		if (style != StretchStyle.d) return;
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		float adjust = root != null ? root.pixelSizeAdjustment : 1f;
		transform.localScale = new Vector3(Screen.width * adjust, Screen.height * adjust, transform.localScale.z);
	}
}
