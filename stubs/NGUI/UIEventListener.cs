// Stand-in for the UI widget library's UIEventListener: holds delegates and calls them when
// UICamera or a widget sends the matching event message to its object.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void ClickHandler(GameObject go);
	public delegate void KK(GameObject go, bool state);
	public delegate void FloatHandler(GameObject go, float delta);
	public delegate void VectorHandler(GameObject go, Vector2 delta);
	public delegate void StringHandler(GameObject go, string text);
	public delegate void InputHandler(GameObject go, UIInput input);

	public ClickHandler onClick;
	public KK onPress;
	public KK onChecked;
	public VectorHandler onDrag;
	public FloatHandler onScroll;
	public StringHandler onInput;
	public InputHandler onInputChanged;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool pressed) { if (onPress != null) onPress(gameObject, pressed); }
	void OnActivate(bool state) { if (onChecked != null) onChecked(gameObject, state); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
	void OnScroll(float delta) { if (onScroll != null) onScroll(gameObject, delta); }
	void OnInput(string text) { if (onInput != null) onInput(gameObject, text); }
	void OnInputChanged(UIInput input) { if (onInputChanged != null) onInputChanged(gameObject, input); }

	/// <summary>The listener on the object, added if it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
