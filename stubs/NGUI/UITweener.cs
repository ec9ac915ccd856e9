// Stand-in for the UI widget library's UITweener: moves a factor from 0 to 1 (or back) over
// `duration` seconds of the engine's frames, hands the eased value to OnUpdate, and calls
// onFinished when it reaches the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum TweenMethod { Linear, EaseOut }
	public enum UU { a }
	public delegate void OnFinished(UITweener tween);

	public TweenMethod method;
	public UU style;
	public float duration = 1f;
	public OnFinished onFinished;
	PlayDirection mDirection = PlayDirection.Forward;
	float mFactor;

	public PlayDirection direction { get { return mDirection; } }

	/// <summary>How far the tween has run, 0 at its start and 1 at its end.</summary>
	public float tweenFactor { get { return mFactor; } }

	protected virtual void Update()
	{
		float delta = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor = Mathf.Clamp01(mFactor + (mDirection == PlayDirection.Forward ? delta : -delta));
		bool finished = mDirection == PlayDirection.Forward ? mFactor >= 1f : mFactor <= 0f;
		Sample(mFactor, finished);
		if (finished)
		{
			enabled = false;
			if (onFinished != null) onFinished(this);
		}
	}

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		if (method == TweenMethod.EaseOut) val = Mathf.Sin(val * Mathf.PI * 0.5f);
		OnUpdate(val, isFinished);
	}

	/// <summary>Runs the tween towards its end (forward) or its start, from where it stands.</summary>
	public void Play(bool forward)
	{
		mDirection = forward ? PlayDirection.Forward : PlayDirection.Reverse;
		enabled = true;
	}

	/// <summary>Puts the tween back at the start of its direction of play.</summary>
	public void Reset()
	{
		mFactor = mDirection == PlayDirection.Forward ? 0f : 1f;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>The tween of type T on the object (added if missing), started forward from its beginning.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mDirection = PlayDirection.Forward;
		comp.mFactor = 0f;
		comp.enabled = true;
		return comp;
	}
}
