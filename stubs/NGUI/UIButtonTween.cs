// Stand-in for the UI widget library's UIButtonTween: on a click, or when played, plays the tweens
// of its target (its own object when none is set), each one towards the end it is not at (a toggle).
using UnityEngine;

public class UIButtonTween : MonoBehaviour
{
	/// <summary>The object whose tweens the button plays, as the screen sets it.</summary>
	public GameObject tweenTarget;

	void OnClick()
	{
		Play(true);
	}

	/// <summary>Toggles each tween; played with forward false, the other way.</summary>
	public void Play(bool forward)
	{
		foreach (UITweener tw in (tweenTarget != null ? tweenTarget : gameObject).GetComponents<UITweener>())
		{
			bool toEnd = tw.enabled ? tw.direction == PlayDirection.Reverse : tw.tweenFactor < 0.5f;
			tw.Play(forward ? toEnd : !toEnd);
		}
	}
}
