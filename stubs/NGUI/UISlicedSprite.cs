// Stand-in for the UI widget library's UISlicedSprite: a UISprite of type Sliced.
using UnityEngine;

public class UISlicedSprite : UISprite
{
	public UISlicedSprite() { type = Type.Sliced; }
}
