using UnityEngine;

/// <summary>
/// The loading screen's progress bar: each frame it shows what progressDelegate reports, 0 to 1.
/// </summary>
public class MBLoadingProgress : MonoBehaviour
{
	public delegate float ProgressGetter();

	public static ProgressGetter progressDelegate;

	UISlider _slider;

	void Start()
	{
		_slider = GetComponent<UISlider>();
	}

	void Update()
	{
		if (null != _slider && null != progressDelegate)
			_slider.sliderValue = progressDelegate();
	}
}
