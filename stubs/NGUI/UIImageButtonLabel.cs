// Stand-in for the UI widget library's UIImageButtonLabel: gives a label hoverColor or
// pressedColor while the pointer is over or pressing its object, and its own colours otherwise.
using UnityEngine;

public class UIImageButtonLabel : MonoBehaviour
{
	public UILabel label;
	public UIlabelColor hoverColor;
	public UIlabelColor pressedColor;
	UIlabelColor mNormal;
	bool mHover;

	void OnHover(bool isOver) { mHover = isOver; Show(isOver ? hoverColor : null); }
	void OnPress(bool pressed) { Show(pressed ? pressedColor : (mHover ? hoverColor : null)); }

	void Show(UIlabelColor colors)
	{
		if (label == null) return;
		if (mNormal == null) mNormal = new UIlabelColor { wordColor = label.color, outLineColor = label.effectColor };
		(colors ?? mNormal).Apply(label);
	}
}
