// Stand-in for the UI widget library's UIAtlas: a material and the named sprite rectangles on it.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
		public Rect outer;
	}

	public Material spriteMaterial;
	public List<Sprite> spriteList = new List<Sprite>();

	public Sprite GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (Sprite sp in spriteList)
			if (sp.name == name) return sp;
		return null;
	}
}
