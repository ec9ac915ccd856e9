namespace App.Layout
{
	/// <summary>
	/// Name and size of a pending file entry.
	/// </summary>
	public class PendingItem
	{
		public string Name;

		public int Size;
    }
}
