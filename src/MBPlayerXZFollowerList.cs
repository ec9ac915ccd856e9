/*
 * Each frame, keeps registered child objects at this object's bip bone in X and Z, and at the
 * root's height plus a per-child offset. The component disables itself when the list is empty, and
 * Add turns it back on.
 */
using App.Layout;
using System.Collections.Generic;
using UnityEngine;

public class MBPlayerXZFollowerList : MonoBehaviour
{
	private Transform _transform;
	private Transform _bipTransform;
	private List<Follower> _followers = new List<Follower>();

	private void Start()
	{
		_transform = transform;
		_bipTransform = _transform.Find("bip");
		DebugLog.AssertCondition(null != _bipTransform);
	}

	private void Update()
	{
		int followerCount = _followers.Count;
		if(followerCount == 0)
		{
			enabled = false;
			return;
		}

		Vector3 position = _transform.position;
		Vector3 bipPosition = _bipTransform.position;

		int i = 0;
		int j = followerCount - 1;
		int oldj = j;
		// Null entries are filled by moving the last unchecked entry into their slot, which
		// changes the order. For example, [A, null, B] becomes [A, B] in one pass, and the
		// trailing slot is removed below.
		for(; i <= j; )
		{
			Follower info = _followers[i];
			if(info != null)
			{
				info.Target.position = new Vector3(bipPosition.x, position.y + info.HeightOffset, bipPosition.z);
				i++;
			}
			else
			{
				_followers[i] = _followers[j];
				j--;
			}
		}
		if(j < oldj)
		{
			_followers.RemoveRange(j + 1, oldj - j);
		}
	}

	public void Add(GameObject child, float deltaY)
	{
		if(null == child)
		{
			return;
		}
		enabled = true;
		_followers.Add(new Follower() { Target = child.transform, HeightOffset = deltaY });
	}

	public void Remove(GameObject child)
	{
		if(null == child)
		{
			return;
		}

		int pos = _followers.Count;
		Transform trans = child.transform;
		for(int i = 0; i < pos; i++)
		{
			Follower info = _followers[i];
			if(info != null && info.Target == trans)
			{
				_followers.RemoveAt(i);
				break;
			}
		}
	}

	private class Follower
	{
		public Transform Target;
		public float HeightOffset;
	}
}
