namespace Metadata
{
	/// <summary>
	/// How a task's repeat count is cleared; ENoneClear keeps no count. The data stores member names.
	/// </summary>
	public enum TaskClearMode
	{
		ENoneClear = 0,
	}
}
