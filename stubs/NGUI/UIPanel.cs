// Stand-in for the UI widget library's UIPanel: keeps the alpha and clipping of the widgets under it; nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping;
	public Vector4 clipRange;
	public Vector2 clipSoftness;
	[SerializeField] float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	/// <summary>Nothing is drawn, so there is no draw list to take the widget out of.</summary>
	public void RemoveWidget(UIWidget w) { }

	/// <summary>The panel on the transform or the nearest of its parents, or null.</summary>
	public static UIPanel Find(Transform trans)
	{
		for (; trans != null; trans = trans.parent)
		{
			UIPanel panel = trans.GetComponent<UIPanel>();
			if (panel != null) return panel;
		}
		return null;
	}
}
