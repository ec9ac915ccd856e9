/*
 * Plays Sound on an NGUI click only when the right mouse button was released that frame.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UIEx/RightClickSound")]
public class UIRightClickSound : MonoBehaviour
{
	public AudioClip Sound;

	private void OnClick()
	{
		if(Input.GetMouseButtonUp(1))
			NGUITools.PlaySound(Sound);
	}
}
