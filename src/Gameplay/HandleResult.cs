namespace Gameplay
{
	/// <summary>
	/// What a protocol handler did with a protocol. Deferred ones are handed back the next tick;
	/// value 2 is the error a missing handler gives.
	/// </summary>
	public enum HandleResult
	{
		OK = 0,
		a = OK,
		Success = OK,
		Handled = OK,
		Processed = OK,
		Deferred = 1,
		c = 2,
		FAILED = c,
		Error = c
	}
}
