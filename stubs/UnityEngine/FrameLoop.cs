// Stand-in for the Unity engine's player loop, driven by the start (Host) and the tests: each
// Step is one frame (Start, Update, Invoke, coroutines, LateUpdate, end-of-frame coroutines,
// pending Destroy, pending level load), with Time advanced by a fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace UnityEngine
{
	public static class FrameLoop
	{
		private class Invocation
		{
			public MonoBehaviour owner;
			public string methodName;
			public float time;
			public float repeatRate;
		}

		private class PendingDestroy
		{
			public Object target;
			public float time;
		}

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Component> Ticked = new List<Component>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Invocation> invokes = new List<Invocation>();
		private static readonly List<PendingDestroy> pendingDestroys = new List<PendingDestroy>();
		private static readonly Stopwatch frameClock = Stopwatch.StartNew();
		private static string dataRoot;
		private static bool quitAnnounced;

		/// <summary>Game seconds a frame lasts: Time.deltaTime at time scale 1.</summary>
		internal static float FrameSeconds = 1f / 30f;

		/// <summary>When set, each Step waits until FrameSeconds of real time passed since the previous one.</summary>
		public static bool Paced;

		/// <summary>Folder under which Application's data paths and the PlayerPrefs file live.</summary>
		public static string DataRoot
		{
			get { return dataRoot ?? (dataRoot = Path.Combine(Directory.GetCurrentDirectory(), "unity-data")); }
			set { dataRoot = value; PlayerPrefs.Unload(); }
		}

		/// <summary>Whether Application.Quit was called since the last Reset.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			if (Paced)
			{
				int wait = (int)(FrameSeconds * 1000f - frameClock.ElapsedMilliseconds);
				if (wait > 0) Thread.Sleep(wait);
			}
			frameClock.Restart();
			Time.Advance(FrameSeconds);
			foreach (MonoBehaviour b in Behaviours.ToArray())
			{
				if (!b.live || b.started || b.destroyed) continue;
				b.started = true;
				IEnumerator routine = Messages.Call(b, "Start") as IEnumerator;
				if (routine != null) StartCoroutine(b, routine);
			}
			CallAll("FixedUpdate");
			CallAll("Update");
			RunInvokes();
			RunCoroutines(false);
			foreach (Component c in Ticked.ToArray())
				if (((Behaviour)c).isActiveAndEnabled) c.Tick(Time.deltaTime);
			CallAll("LateUpdate");
			RunCoroutines(true);
			foreach (PendingDestroy d in pendingDestroys.ToArray())
			{
				if (d.time > Time.time + 1E-05f) continue;
				pendingDestroys.Remove(d);
				DestroyNow(d.target);
			}
			Application.FinishLoadingLevel();
			Input.EndFrame();
			if (QuitRequested && !quitAnnounced)
			{
				quitAnnounced = true;
				CallAll("OnApplicationQuit");
			}
		}

		/// <summary>Runs frames until done() is true, maxFrames ran or Application.Quit was called; returns whether done came true.</summary>
		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int n = 0; n < maxFrames && !QuitRequested; n++)
			{
				if (done()) return true;
				Step();
			}
			return done();
		}

		/// <summary>Drops every object and all engine state (no messages are sent).</summary>
		public static void Reset()
		{
			foreach (GameObject go in Objects.ToArray())
			{
				foreach (Component c in go.components) c.MarkDestroyed();
				go.MarkDestroyed();
			}
			Objects.Clear();
			Behaviours.Clear();
			Ticked.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			QuitRequested = quitAnnounced = false;
			Time.Reset();
			Application.Reset();
			Input.Reset();
			PlayerPrefs.Unload();
		}

		private static void CallAll(string message)
		{
			foreach (MonoBehaviour b in Behaviours.ToArray())
				if (b.live && b.started && !b.destroyed) Messages.Call(b, message);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("StartCoroutine on inactive object " + owner.name + ": not started");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine);
			coroutines.Add(c);
			c.Advance();
			if (c.done) coroutines.Remove(c);
			return c;
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.Ready(endOfFrame)) c.Advance();
				if (c.done) coroutines.Remove(c);
			}
		}

		/// <summary>Coroutines that yielded the one that just ended go on at once.</summary>
		internal static void ResumeWaiters(Coroutine finished)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.waitingOn != (object)finished) continue;
				c.Advance();
				if (c.done) coroutines.Remove(c);
			}
		}

		/// <summary>Stops the owner's coroutines.</summary>
		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner != (object)owner) continue;
				c.done = true;
				coroutines.Remove(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			invokes.Add(new Invocation { owner = owner, methodName = methodName, time = Time.time + time, repeatRate = repeatRate });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string methodName)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && (methodName == null || i.methodName == methodName));
		}

		private static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.time > Time.time + 1E-05f || !invokes.Contains(i)) continue;
				if (i.repeatRate >= 0f) i.time += Math.Max(i.repeatRate, FrameSeconds);
				else invokes.Remove(i);
				if (i.owner.destroyed) invokes.Remove(i);
				else Messages.Call(i.owner, i.methodName);
			}
		}

		internal static void ScheduleDestroy(Object target, float t)
		{
			pendingDestroys.Add(new PendingDestroy { target = target, time = Time.time + t });
		}

		/// <summary>Destroys now: a game object with its children and components, a component, or an asset.</summary>
		internal static void DestroyNow(Object target)
		{
			if (target.destroyed) return;
			GameObject go = target as GameObject;
			Component component = target as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				for (int i = go.components.Count - 1; i >= 0; i--)
					if (!(go.components[i] is Transform)) DestroyNow(go.components[i]);
				go.transform.SetParent(null, false);
				go.transform.MarkDestroyed();
				go.MarkDestroyed();
				Objects.Remove(go);
			}
			else if (component != null)
			{
				if (component is Transform)
				{
					Debug.LogError("Destroy of the Transform of " + component.name + " ignored: destroy its object");
					return;
				}
				component.OnRemoved();
				component.MarkDestroyed();
				Ticked.Remove(component);
				if (component.m_GameObject != null) component.m_GameObject.components.Remove(component);
			}
			else
			{
				target.MarkDestroyed();
			}
		}
	}
}
