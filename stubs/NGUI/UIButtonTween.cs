// Stand-in for the UI widget library's UIButtonTween: plays the tweens of its object,
// each one towards the end it is not at (a toggle).
using UnityEngine;

public class UIButtonTween : MonoBehaviour
{
	/// <summary>Toggles each tween; played with forward false, the other way.</summary>
	public void Play(bool forward)
	{
		foreach (UITweener tw in GetComponents<UITweener>())
		{
			bool toEnd = tw.enabled ? tw.direction == PlayDirection.Reverse : tw.tweenFactor < 0.5f;
			tw.Play(forward ? toEnd : !toEnd);
		}
	}
}
