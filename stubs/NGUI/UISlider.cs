// Stand-in for the UI widget library's UISlider: a value from 0 to 1, snapped to numberOfSteps
// when it has more than one; a change calls the event receiver's function and onValueChange.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public delegate void ValueChangeHandler(float value);

	public Transform foreground;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	public ValueChangeHandler onValueChange;
	public int numberOfSteps;
	public Vector2 fullSize = Vector2.zero;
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
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
			if (onValueChange != null) onValueChange(v);
		}
	}

	/// <summary>Takes fullSize, the size at value 1, from the foreground's scale.</summary>
	public void Init()
	{
		if (foreground != null) fullSize = new Vector2(foreground.localScale.x, foreground.localScale.y);
	}
}
