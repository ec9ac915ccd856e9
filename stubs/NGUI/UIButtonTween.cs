// Stand-in for the UI widget library's UIButtonTween: plays the tweens of a target object,
// each one towards the end it is not at (a toggle).
using UnityEngine;

public class UIButtonTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public bool includeChildren;

	/// <summary>Toggles each tween; played with forward false, the other way.</summary>
	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		foreach (UITweener tw in tweens)
		{
			bool toEnd = tw.enabled ? tw.direction == PlayDirection.Reverse : tw.tweenFactor < 0.5f;
			tw.Play(forward ? toEnd : !toEnd);
		}
	}
}
