namespace LANRAREL
{
	/// <summary>
	/// Whether the game plays against the server. The game sets Onine or Offline; the other online
	/// names its callers test stand for the same state.
	/// </summary>
	public enum NetworkState
	{
		Offline,
		Online,
		Onine = Online,
		Available = Online,
		Connected = Online,
		RemoteConntected = Online,
		OnlineCrossGateway = Online,
	}
}
