/*
 * Moves NGUI keyboard selection between objects: Start can select this object when nothing active
 * is selected, and Tab passes selection to selectOnTab.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class UITabKey : MonoBehaviour
{
	public bool startsSelected;
	public UITabKey selectOnTab;

	void Start()
	{
		if (startsSelected)
		{
			if (UICamera.selectedObject == null || !UICamera.selectedObject.active)
				UICamera.selectedObject = gameObject;
		}
	}

	void OnKey(KeyCode key)
	{
		// Disabled or inactive objects ignore keys.
		if (enabled && gameObject.active)
		{
			switch(key)
			{
				case KeyCode.Tab:
					if(selectOnTab != null) UICamera.selectedObject = selectOnTab.gameObject;
					break;
				default:
					break;
			}
		}
	}
}
