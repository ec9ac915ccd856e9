namespace LANRAREL.Common
{
	/// <summary>
	/// A job for ThreadPool.
	/// </summary>
	public abstract class Runnable
	{
		public abstract void run();
	}
}
