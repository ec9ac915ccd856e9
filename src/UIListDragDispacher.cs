/*
 * Relays presses and drags received on its object to the nearest UIList on itself or an ancestor,
 * and to every UIListGroup among its ancestors. Start copies the component onto descendants that
 * carry a Collider. Each copy runs its own Start, so the spread continues below them.
 */
using UnityEngine;

public class UIListDragDispacher : MonoBehaviour
{
	private UIList _list;

    /// <summary>
    /// Searches this object and then each ancestor, caching the first UIList found.
    /// </summary>
    private UIList MyList{
        get
        {
            if (!_list)
            {
                for (Transform parent = this.transform; parent != null; parent = parent.parent)
                {
                    this._list = parent.GetComponent<UIList>();
                    if (_list)
                    {
                        break;
                    }
                }
            }
            return this._list;
        }
    }

	private void OnPress(bool pressed)
	{
		if (MyList)
		{
			MyList.OnPress(pressed);
		}
		this.SendPress(pressed);
	}

	private void SendPress(bool pressed)
	{
		// Starts at the parent and notifies every group up the chain, not only the nearest.
		for (Transform parent = base.transform.parent; parent != null; parent = parent.parent)
		{
			UIListGroup uIGroup = parent.GetComponent<UIListGroup>();
			if (uIGroup != null)
			{
				uIGroup.Press(pressed);
			}
		}
	}

	private void OnDrag(Vector2 offset)
	{
        // Marks the current touch as a drag before relaying it.
        UICamera.currentTouch.touchAction = UICamera.TouchAction.Drag;
		if (MyList)
		{
			MyList.OnDrag(offset);
		}
		this.SendDrag(offset);
	}
	private void SendDrag(Vector2 offset)
	{
		for (Transform parent = base.transform.parent; parent != null; parent = parent.parent)
		{
			UIListGroup uIGroup = parent.GetComponent<UIListGroup>();
			if (uIGroup)
			{
				uIGroup.Drag(offset.x, offset.y);
			}
		}
	}

    private void Start()
    {
        FillWithMe(this.transform);
    }

    /// <summary>
    /// Descends only through children without a Collider; a child with one gets the component
    /// instead.
    /// </summary>
    private void FillWithMe(Transform trans)
    {
        foreach (Transform child in trans)
        {
            if (child.GetComponent<Collider>() != null)
            {
                if (child.GetComponent<UIListDragDispacher>() == null)
                {
                    child.gameObject.AddComponent<UIListDragDispacher>();
                }
            }
            else
            {
                FillWithMe(child);
            }
        }
    }
}
