using LANRAREL.Common;

namespace LANRAREL.IO
{
	/// <summary>
	/// Owner of the sessions to one server at HostName:Port: Protocol.Client(manager) connects, and
	/// the manager is told of each session opened, closed or not opened and of each protocol
	/// received.
	/// </summary>
	public abstract class Manager
	{
		public string HostName;
		public int Port;

		protected internal abstract void OnAddSession(Session session);

		protected internal abstract void OnDelSession(Session session);

		protected internal abstract void OnAbortSession(Session session);

		public abstract void OnRecvProtocol(Session session, Protocol protocol);

		public abstract string Identification();

		public void Send(Session session, Protocol protocol)
		{
			session.Send(protocol);
		}

		/// <summary>
		/// Closes the session from this side (CLOSE_ACTIVE); OnDelSession follows from the poll
		/// thread.
		/// </summary>
		public void Close(Session session)
		{
			session.Close();
		}

		public void SetISecurity(Session session, string name, Octets key)
		{
			session.SetISecurity(Create(name, key));
		}

		public void SetOSecurity(Session session, string name, Octets key)
		{
			session.SetOSecurity(Create(name, key));
		}

		private static LANRAREL.Common.Security.Security Create(string name, Octets key)
		{
			LANRAREL.Common.Security.Security security = LANRAREL.Common.Security.Security.Create(name);
			security.SetParameter(key);
			return security;
		}
	}
}
