using System;
using LANRAREL.Common;
using LANRAREL.Common.Security;

namespace LANRAREL.IO
{
	/// <summary>
	/// A connection of a Manager. Sent protocols are encoded and enciphered with the output
	/// security at once, in send order; received bytes are deciphered with the input security and
	/// decoded into protocols, each processed as a Task.
	/// </summary>
	public class Session : NetSession
	{
		public static bool need_wakeup;

		private readonly Manager manager;
		private readonly Octets pending = new Octets();
		private readonly OctetsStream plain = new OctetsStream();
		private LANRAREL.Common.Security.Security isecurity = new NullSecurity();
		private LANRAREL.Common.Security.Security osecurity = new NullSecurity();

		internal Session(Manager manager)
		{
			this.manager = manager;
		}

		internal override void OnOpen()
		{
			manager.OnAddSession(this);
		}

		internal override void OnClose()
		{
			manager.OnDelSession(this);
		}

		internal override void OnRecv()
		{
			plain.insert(plain.size(), isecurity.Update(ibuffer));
			ibuffer.clear();
			try
			{
				Protocol p;
				while ((p = Protocol.Decode(plain)) != null)
					Task.Dispatch(manager, this, p);
			}
			catch (Exception e)
			{
				App.Layout.Logger.Print(e.Message);
				errcode = CloseCode.CLOSE_ONRECV;
				closing = true;
			}
		}

		internal override void OnSend()
		{
			lock (pending)
			{
				obuffer.insert(obuffer.size(), pending);
				pending.clear();
			}
		}

		internal void Send(Protocol protocol)
		{
			lock (pending)
			{
				pending.insert(pending.size(), osecurity.Update(protocol.Encode(new OctetsStream())));
			}
		}

		internal void Close()
		{
			errcode = CloseCode.CLOSE_ACTIVE;
			closing = true;
		}

		internal void SetISecurity(LANRAREL.Common.Security.Security security)
		{
			lock (ilock)
			{
				isecurity = security;
			}
		}

		internal void SetOSecurity(LANRAREL.Common.Security.Security security)
		{
			lock (pending)
			{
				osecurity = security;
			}
		}
	}
}
