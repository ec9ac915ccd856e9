// Stand-in for the UI widget library's UICheckboxLabel: gives a label checkColor while the
// checkbox on its object is checked, and its own colours otherwise.
using UnityEngine;

public class UICheckboxLabel : MonoBehaviour
{
	public UILabel label;
	public UIlabelColor checkColor;
	UIlabelColor mNormal;

	void OnActivate(bool state)
	{
		if (label == null) return;
		if (mNormal == null) mNormal = new UIlabelColor { wordColor = label.color, outLineColor = label.effectColor };
		(state && checkColor != null ? checkColor : mNormal).Apply(label);
	}
}
