using System.Collections;
using UnityEngine;

/// <summary>
/// Saves the screen as a picture.
/// </summary>
public static class ScreenshotService
{
	/// <summary>
	/// Waits for the frame to be drawn, then saves it as "snapshot_&lt;yyyyMMddHHmmss&gt;.png".
	/// </summary>
	public static IEnumerator Capture()
	{
		yield return new WaitForEndOfFrame();
		Application.CaptureScreenshot("snapshot_" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".png");
	}
}
