namespace LANRAREL
{
	/// <summary>
	/// State of a link client's connection to its server.
	/// </summary>
	public enum LinkState
	{
		None,
		Connected,
		Disconnected,
		DisconnectResponseSended,
	}
}
