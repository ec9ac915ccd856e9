// Stand-in for the UI widget library's UIFilledSprite: a UISprite of type Filled.
using UnityEngine;

public class UIFilledSprite : UISprite
{
	public UIFilledSprite() { type = Type.Filled; }
}
