using System.Net.Sockets;

namespace LANRAREL.IO
{
	/// <summary>
	/// The IO of an open connection, tied to its session; the session closes with it.
	/// </summary>
	public abstract class NetIO : PollIO
	{
		protected readonly NetSession session;

		protected NetIO(Socket sc, NetSession s) : base(sc)
		{
			session = s;
			Register();
		}

		internal string PeerAddress()
		{
			try
			{
				return channel.RemoteEndPoint.ToString();
			}
			catch (System.Exception)
			{
				return string.Empty;
			}
		}

		protected override void OnClose()
		{
			session.OnClose();
		}
	}
}
