using System;

namespace App.Layout
{
	/// <summary>
	/// Marks a public method of a window component as the handler of one window event.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class EventAttribute : Attribute
	{
		public WindowEvent EventType;

		public EventAttribute(WindowEvent eventType)
		{
			EventType = eventType;
		}
	}
}
