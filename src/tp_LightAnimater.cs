using UnityEngine;

[AddComponentMenu("SelneNo/Light Animater")]
public class tp_LightAnimater : MonoBehaviour 
{
	/// <summary>
	/// Enable to the color animation.
	/// </summary>
	public bool tp_ColorAnimation = true;
	/// <summary>
	/// Color Smoothing
	/// </summary>
	public bool tp_Smooth = true;
	/// <summary>
	/// The tp_ Color to animation.
	/// </summary>
	public Color[] tp_Colors = new Color[] {Color.red, Color.green, Color.blue};
	/// <summary>
	/// The tp_ Color Change Speed.
	/// </summary>
	public float tp_ColorSpeed = 1f;

	/// <summary>
	/// Enable to the intensity animation.
	/// </summary>
	public bool tp_IntensityAnimation = true;
	/// <summary>
	/// The tp_ Intensity To animation.
	/// </summary>
	public float tp_Intensity = 8f;
	/// <summary>
	/// The tp_ Intensity Change Speed.
	/// </summary>
	public float tp_IntensitySpeed = 1f;
	public float tp_minIntensity ;

	private float t;	// time
	private float t1;	// color old time

	private float tp_Intensityfoo;

	private int foo = 1;

	void Start() 
	{
		// With fewer than two colours there is nothing to blend between, so colour cycling is
		// switched off.
		if(tp_Colors.Length < 2)
		{
			tp_ColorAnimation = false;
		}
	}

	void Update () 
	{

		if(tp_ColorAnimation)
		{
			if(tp_Smooth)
			{
				// t is the phase within one colour cycle, 0 to 1; with tp_ColorSpeed 2 a cycle
				// lasts 0.5 seconds.
				t = Mathf.Repeat(Time.time, 1 / tp_ColorSpeed) / (1 / tp_ColorSpeed);
			}
			else
			{
				t = Mathf.Repeat(Time.time, 1 / tp_ColorSpeed) / (tp_ColorSpeed);
			}

			// time change to color
			if(t < t1)
			{
				foo = (foo + 1) % tp_Colors.Length;
			}
			int i1 = foo;
			// Wraps to index 0 after the last colour, so the sequence loops back to the first.
			int i2 = (i1 + 1) % tp_Colors.Length;
			light.color = Color.Lerp(tp_Colors[i1], tp_Colors[i2], t);

			// record color old time
			t1 = t;

		}

		if (tp_IntensityAnimation) {
			// Brightness bounces between tp_minIntensity and tp_Intensity; with 0 and 8 at speed 1
			// it takes 8 seconds each way.
			light.intensity = Mathf.PingPong(Time.time * tp_IntensitySpeed, tp_Intensity - tp_minIntensity) + tp_minIntensity ;
		}
	}
}
