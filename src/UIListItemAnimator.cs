/*
 * Passes list scroll movement to subclasses through OnItemMove, but only while the nearest
 * UIListItemBase found on this object or its ancestors is not marked Destroyed.
 */
using UnityEngine;

public class UIListItemAnimator : MonoBehaviour
{
    UIListItemBase _listItem;

	// indicate the script is work for the UIListBaseItem
	protected UIListItemBase UIBinded
	{
		get
		{
			if (_listItem == null)
			{
				// The search starts at this object itself, and the first hit is cached; if nothing
				// is found the lookup runs again on the next access.
				Transform t = transform;
				while (t != null)
				{
					_listItem = t.GetComponent<UIListItemBase>();
					if (_listItem != null)
						break;
					t = t.parent;
				}
			}
			return _listItem;
		}
	}

	/// <summary>
	/// Height comes before width here, but OnItemMove receives width first, so the order is swapped
	/// on the way through.
	/// </summary>
	public void OnMove(float listHeight, float listWidth, float posX, float posY)
    {
		if (!UIBinded.Destroyed)
			OnItemMove(listWidth, listHeight, posX, posY);
    }

	protected virtual void OnItemMove(float listWidth, float listHeight, float posX, float posY) { }
}
