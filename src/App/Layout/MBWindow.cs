using UnityEngine;

namespace App.Layout
{
	/// <summary>
	/// Base of the window components that WindowBase wraps.
	/// </summary>
	public abstract class MBWindow<T> : MonoBehaviour, IEventTrigger where T : MBWindow<T>
	{
		private IEventTrigger eventTarget;

		public void SetTriggerEvent(IEventTrigger target)
		{
			eventTarget = target;
		}
	}

	/// <summary>
	/// Names a window that gets no component.
	/// </summary>
	public class MBVoidWindow<T> where T : MBWindow<T>
	{
	}
}
