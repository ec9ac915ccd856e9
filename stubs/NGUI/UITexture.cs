// Stand-in for the UI widget library's UITexture: keeps its texture, material and shader; nothing is drawn.
using UnityEngine;

public class UITexture : UIWidget
{
	public Material material;
	public Shader shader;
	[SerializeField] Texture mTexture;

	/// <summary>The texture set on the widget, else the one of its material.</summary>
	public Texture mainTexture
	{
		get { return mTexture != null ? mTexture : (material != null ? material.mainTexture : null); }
		set { mTexture = value; }
	}
}
