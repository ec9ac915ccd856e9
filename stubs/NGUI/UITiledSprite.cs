// Stand-in for the UI widget library's UITiledSprite: a UISlicedSprite the scripts add by this type; nothing is drawn.
using UnityEngine;

public class UITiledSprite : UISlicedSprite
{
}
