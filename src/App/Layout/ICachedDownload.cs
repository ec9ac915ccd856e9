namespace App.Layout
{
	/// <summary>
	/// A cached download that counts the users holding it.
	/// </summary>
	public interface ICachedDownload
	{
	}
}
