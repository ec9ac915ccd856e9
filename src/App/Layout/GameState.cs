namespace App.Layout
{
	/// <summary>
	/// One state of a GameHost, keyed by its Priority.
	/// </summary>
	public interface GameState
	{
		int Priority();

		string Name();

		void OnEnter(HostOptions options);

		void OnLeave(HostOptions options);
	}
}
