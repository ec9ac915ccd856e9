/*
 * Relays an OnInputChanged call to the onInputChange delegate, and does nothing when no handler is
 * assigned.
 */
using ListItems;
using UnityEngine;

public class InputChangeListener : MonoBehaviour
{

	public delegate void InputChangedHandler();
	public InputChangedHandler onInputChange;

	void OnInputChanged()
	{
		if (onInputChange != null)
		{
			onInputChange();
		}
	}
}
