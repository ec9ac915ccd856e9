namespace LANRAREL.IO
{
	/// <summary>
	/// Takes the protocols a link client cannot send. Offline, the local server
	/// (PlayerSessionHandler) answers them; online, they are dropped while the link is down.
	/// </summary>
	public class ProtocolQueue
	{
		private static readonly ProtocolQueue instance = new ProtocolQueue();

		public static ProtocolQueue Instance()
		{
			return instance;
		}

		public void PostponeProtocol(Protocol protocol)
		{
			if (Game.Instance.NetworkState == NetworkState.Offline)
				ActivityControllers.PlayerSessionHandler.Instance.Dispatch(protocol);
		}
	}
}
