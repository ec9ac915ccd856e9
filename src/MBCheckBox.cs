/*
 * Relays the OnActivate message this object receives: OnChecked fires only on activation, while
 * OnChecked2 fires on every change and gets the new state.
 */
using UnityEngine;

internal class MBCheckBox : MonoBehaviour {
	public delegate void CheckedHandler(GameObject go);
	public CheckedHandler OnChecked = null;

	
	public delegate void CheckedWithStateHandler(GameObject go, bool isChecked);
	
	public CheckedWithStateHandler OnChecked2 = null;
	void OnActivate(bool isActivate) {
		if (isActivate == true && OnChecked != null) {
            OnChecked(this.gameObject);
        }
		if (OnChecked2 != null)
			OnChecked2(this.gameObject, isActivate);

    }
}
