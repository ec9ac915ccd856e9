// Stand-in for the UI widget library's UIFilledSprite: a UISprite the scripts add and look up by this type; nothing is drawn.
using UnityEngine;

public class UIFilledSprite : UISprite
{
}
