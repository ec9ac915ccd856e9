namespace App.Layout
{
	/// <summary>
	/// Which download queue a request goes to; Background requests wait behind the others.
	/// </summary>
	public enum QueuePriority
	{
		Background,
		Low,
		Normal,
		Required,
		c = Normal
	}
}
