// Stand-in for the UI widget library's UICheckbox: a checked state that a click toggles, with
// radio groups; a change shows or hides the check sprite, calls onStateChange, the event
// receiver's function, and sends OnActivate(state) to its own object.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public delegate void StateChangeHandler(bool state);

	public UISprite checkSprite;
	public bool startsChecked;
	public Transform radioButtonRoot;
	public bool optionCanBeNone;
	public GameObject eventReceiver;
	public string functionName;
	public StateChangeHandler onStateChange;
	[SerializeField] bool mChecked;
	[SerializeField] bool mSet;

	/// <summary>Unchecking a radio button that cannot leave its group empty is refused; Reset does it.</summary>
	public bool isChecked
	{
		get { return mChecked; }
		set { if (value || radioButtonRoot == null || optionCanBeNone) Set(value); }
	}

	public void Reset() { Set(false); }

	void Start()
	{
		if (!mSet) mChecked = startsChecked;
		if (checkSprite != null) checkSprite.alpha = mChecked ? 1f : 0f;
	}

	void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}

	void Set(bool state)
	{
		mSet = true;
		if (mChecked == state) return;
		if (state && radioButtonRoot != null)
		{
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (cb != this && cb.mChecked) cb.Set(false);
		}
		mChecked = state;
		if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
		if (onStateChange != null) onStateChange(state);
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
		gameObject.SendMessage("OnActivate", state, SendMessageOptions.DontRequireReceiver);
	}
}
