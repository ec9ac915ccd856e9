// Stand-in for the UI widget library's UIlabelColor: the text and outline colours a label takes in one state.
using UnityEngine;

public class UIlabelColor
{
	public Color wordColor = Color.white;
	public Color outLineColor = Color.black;

	/// <summary>Gives the label these colours (the outline as its effect colour).</summary>
	public void Apply(UILabel label)
	{
		if (label == null) return;
		label.color = wordColor;
		label.effectColor = outLineColor;
	}
}
