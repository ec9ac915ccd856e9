namespace App.Layout
{
	/// <summary>
	/// The component of a window that its events are sent through; a child window sends them
	/// through its parent's.
	/// </summary>
	public interface IEventTrigger
	{
		void SetTriggerEvent(IEventTrigger target);
	}
}
