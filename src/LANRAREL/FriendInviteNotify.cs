/*
 * Defines message type 341, with inviter, invitername, invitergender and an int localsid. Clone
 * clones invitername and copies the rest, and marshal and unmarshal follow the same order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FriendInviteNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 341; //protocol constant
		public long inviter;
		public Octets invitername;
		/// <summary>
		/// invitergender is an sbyte, so it is read with unmarshal_sbyte and ranges from -128 to
		/// 127.
		/// </summary>
		public sbyte invitergender;
		public int localsid;

		// The constructor of protocol
 		public FriendInviteNotify() : base(PROTOCOL_TYPE, 1024, 1) 
		{
			inviter = 0;
			invitername = new Octets();
			invitergender = 0;
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FriendInviteNotify _Protocol_ = new FriendInviteNotify();
			_Protocol_.inviter = inviter;
			_Protocol_.invitername = (Octets)invitername.Clone();
			_Protocol_.invitergender = invitergender;
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(inviter);
			_Os_.marshal(invitername);
			_Os_.marshal(invitergender);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			inviter = _Os_.unmarshal_long();
			// invitername is replaced by a new Octets from the stream.
			invitername = _Os_.unmarshal_Octets();
			invitergender = _Os_.unmarshal_sbyte();
			localsid = _Os_.unmarshal_int();
			return _Os_;
		}

	}
}
