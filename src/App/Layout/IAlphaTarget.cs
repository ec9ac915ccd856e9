namespace App.Layout
{
	/// <summary>
	/// A component that sets itself up once when its UI is loaded.
	/// </summary>
	public interface IAlphaTarget
	{
		void StartOnce();
	}
}
