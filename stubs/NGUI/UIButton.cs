// Stand-in for the UI widget library's UIButton: a UIButtonColor the scripts look up by type; nothing is drawn.
using UnityEngine;

public class UIButton : UIButtonColor
{
}
