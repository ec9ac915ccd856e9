// Stand-in for the Unity engine's MonoBehaviour: the script base class whose messages (Awake,
// OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy...) the frame loop calls by name.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool live;

		internal override void Refresh()
		{
			if (destroyed || m_GameObject == null) return;
			if (!awoken && m_GameObject.activeInHierarchy)
			{
				awoken = true;
				Messages.Call(this, "Awake");
			}
			if (destroyed) return;
			bool active = m_GameObject.activeInHierarchy, should = enabled && active;
			if (should && !live)
			{
				live = true;
				Messages.Call(this, "OnEnable");
			}
			else if (!should && live)
			{
				live = false;
				Messages.Call(this, "OnDisable");
			}
			if (!active) FrameLoop.StopCoroutines(this);
		}

		internal override void OnRemoved()
		{
			if (live)
			{
				live = false;
				Messages.Call(this, "OnDisable");
			}
			if (awoken) Messages.Call(this, "OnDestroy");
			FrameLoop.StopCoroutines(this);
			FrameLoop.CancelInvokes(this, null);
			FrameLoop.Behaviours.Remove(this);
		}

		internal override Component CloneFor(GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)Activator.CreateInstance(GetType(), true);
			copy.m_GameObject = owner;
			copy.m_Enabled = m_Enabled;
			return copy;
		}

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return FrameLoop.StartCoroutine(this, routine); }

		public void StopAllCoroutines() { FrameLoop.StopCoroutines(this); }

		public void Invoke(string methodName, float time) { FrameLoop.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { FrameLoop.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke(string methodName) { FrameLoop.CancelInvokes(this, methodName); }
	}
}
