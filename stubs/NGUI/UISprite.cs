// Stand-in for the UI widget library's UISprite: keeps the atlas, sprite name and fill settings; nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

	public UIAtlas atlas;
	public string spriteName;
	public Type type;
	public FillDirection fillDirection;
	public bool invert;
	public bool fillCenter;
	[SerializeField] float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	/// <summary>Scales the object to the pixel size of its sprite in the atlas.</summary>
	public override void MakePixelPerfect()
	{
		UIAtlas.Sprite sp = atlas != null ? atlas.GetSprite(spriteName) : null;
		if (sp != null)
			transform.localScale = new Vector3(sp.outer.width, sp.outer.height, transform.localScale.z);
		base.MakePixelPerfect();
	}
}
