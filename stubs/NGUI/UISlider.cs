// Stand-in for the UI widget library's UISlider: a value from 0 to 1, snapped to numberOfSteps
// when it has more than one; a change calls the event receiver's OnSliderChange and onValueChange.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public delegate void ValueChangeHandler(float value);

	public GameObject eventReceiver;
	public ValueChangeHandler onValueChange;
	public int numberOfSteps;
	public Vector2 fullSize;
	[SerializeField] float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
			if (v == mValue) return;
			mValue = v;
			if (eventReceiver != null) eventReceiver.SendMessage("OnSliderChange", v, SendMessageOptions.DontRequireReceiver);
			if (onValueChange != null) onValueChange(v);
		}
	}

	/// <summary>Would take fullSize from a foreground set in the editor; none is set here, so fullSize stays.</summary>
	public void Init() { }
}
