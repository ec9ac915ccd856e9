// Stand-in for the UI widget library's UIRoot: the top of a UI, sized for activeHeight screen pixels.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int activeHeight = 720;

	/// <summary>UI units to one screen pixel.</summary>
	public float pixelSizeAdjustment
	{
		get { return Screen.height > 0 ? (float)activeHeight / Screen.height : 1f; }
	}
}
