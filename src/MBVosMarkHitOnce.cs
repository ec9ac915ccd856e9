/*
 * Each frame, places this object at its hit mark's panel height.
 */
using UnityEngine;
using Activities;

class MBVosMarkHitOnce : MonoBehaviour
{
	public HitMark Mark { get; private set; }
	
	void Update()
	{
		if (Mark == null)
		{
			return;
		}
		
		float visiblePos;
		if (MBVosPanel.TryGetVisiblePosition(Mark.GetPosition(), out visiblePos))
		{
			ExtendedTransform.SetLocalPositionY(transform, visiblePos);
		}
	}
	
	void _SetMark(HitMark mark)
	{
		Mark = mark;
		// Positions the object right away instead of waiting for the next frame.
		Update();
	}
	
	void _Stop()
	{
		Object.Destroy(gameObject);
	}
}
