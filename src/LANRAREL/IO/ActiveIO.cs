using System;
using System.Net.Sockets;
using App.Layout;

namespace LANRAREL.IO
{
	/// <summary>
	/// Connects to the manager's HostName:Port. Once connected it hands the socket to a StreamIO
	/// with a new session and leaves the poll loop; ConnectSuccess or ConnectError tells how the
	/// last attempt ended.
	/// </summary>
	public sealed class ActiveIO : PollIO
	{
		public static volatile bool ConnectSuccess;
		public static volatile bool ConnectError;

		private readonly Manager manager;
		private readonly IAsyncResult connecting;

		internal ActiveIO(Manager manager) : base(new Socket(SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp))
		{
			ConnectSuccess = false;
			ConnectError = false;
			this.manager = manager;
			connecting = channel.BeginConnect(manager.HostName, manager.Port, null, null);
			Register();
		}

		internal override void PollIn()
		{
		}

		internal override void PollOut()
		{
		}

		protected override PollIO.EventType UpdateEvent()
		{
			PollIO.EventType evts = new PollIO.EventType();
			if (!connecting.IsCompleted)
				return evts;
			evts.POLLCLOSE = true;
			Session session = new Session(manager);
			try
			{
				channel.EndConnect(connecting);
			}
			catch (Exception e)
			{
				Logger.Print(e.Message);
				channel.Close();
				ConnectError = true;
				manager.OnAbortSession(session);
				return evts;
			}
			new StreamIO(channel, session);
			ConnectSuccess = true;
			return evts;
		}
	}
}
