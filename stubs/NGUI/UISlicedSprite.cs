// Stand-in for the UI widget library's UISlicedSprite: a UISprite the scripts add and look up by this type; nothing is drawn.
using UnityEngine;

public class UISlicedSprite : UISprite
{
}
