using LANRAREL.Common;

namespace LANRAREL.IO
{
	/// <summary>
	/// The byte side of a connection: ibuffer gets what the socket received, obuffer holds what
	/// is still to be sent. Its NetIO reads and writes them on the poll thread, under ilock where
	/// the session consumes input.
	/// </summary>
	public abstract class NetSession
	{
		private const int BUFFER_SIZE = 16384;

		internal readonly object ilock = new object();
		internal readonly Octets ibuffer = new Octets(BUFFER_SIZE);
		internal readonly Octets obuffer = new Octets(BUFFER_SIZE);
		internal NetIO assoc_io;
		internal volatile bool closing;
		public CloseCode errcode;

		internal abstract void OnOpen();

		internal abstract void OnRecv();

		internal abstract void OnSend();

		internal abstract void OnClose();

		public string getPeerAddress()
		{
			return assoc_io == null ? string.Empty : assoc_io.PeerAddress();
		}
	}
}
