namespace App.Layout
{
	/// <summary>
	/// What a GameHost hands to the state it enters or leaves; each state reads its own subclass.
	/// </summary>
	public class HostOptions
	{
	}
}
