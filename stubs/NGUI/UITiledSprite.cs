// Stand-in for the UI widget library's UITiledSprite: a sliced sprite of type Tiled.
using UnityEngine;

public class UITiledSprite : UISlicedSprite
{
	public UITiledSprite() { type = Type.Tiled; }
}
