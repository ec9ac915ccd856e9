// Stand-in for the Unity engine's coroutines and the values a coroutine yields to wait on.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	/// <summary>Waits the given seconds of game time (Time.time).</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	/// <summary>Resumes after the frame's LateUpdate.</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>Background work that a coroutine can wait on; done when isDone.</summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	/// <summary>A running coroutine: a stack of iterators (nested ones yielded directly), the value
	/// it waits on, and its owner. Done when the outermost iterator ends or it is stopped.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly MonoBehaviour owner;
		internal object waitingOn;
		internal int yieldFrame;
		internal float resumeTime;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		/// <summary>Whether the value it waits on lets it go on now (end-of-frame waits only at the frame's end).</summary>
		internal bool Ready(bool endOfFrame)
		{
			if (done) return false;
			if (waitingOn is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (waitingOn is Coroutine) return ((Coroutine)waitingOn).done;
			if (waitingOn is AsyncOperation) return ((AsyncOperation)waitingOn).isDone;
			if (waitingOn is WWW) return ((WWW)waitingOn).isDone;
			if (Time.frameCount <= yieldFrame) return false;
			if (waitingOn is WaitForSeconds) return Time.time >= resumeTime - 1E-05f;
			return true;
		}

		/// <summary>Runs the coroutine up to its next yield.</summary>
		internal void Advance()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (System.Exception e)
				{
					Debug.LogException(e);
					done = true;
					FrameLoop.ResumeWaiters(this);
					return;
				}
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0)
					{
						done = true;
						FrameLoop.ResumeWaiters(this);
					}
					continue;
				}
				object value = top.Current;
				if (value is IEnumerator && !(value is Coroutine))
				{
					stack.Push((IEnumerator)value);
					continue;
				}
				waitingOn = value;
				yieldFrame = Time.frameCount;
				if (value is WaitForSeconds) resumeTime = Time.time + ((WaitForSeconds)value).m_Seconds;
				return;
			}
		}
	}
}
