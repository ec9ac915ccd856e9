/*
 * Defines message type 340, holding just an int retcode and an int localsid. Clone copies both,
 * and marshal/unmarshal write and read retcode first.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FriendInvite_Re : Protocol
	{
		/// <summary>
		/// 340 lies between FriendInvite's 339 and FriendInviteNotify's 341.
		/// </summary>
		public const int PROTOCOL_TYPE = 340; //protocol constant
		public int retcode;
		public int localsid;

		// The constructor of protocol
 		public FriendInvite_Re() : base(PROTOCOL_TYPE, 1024, 1) 
		{
			retcode = 0;
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FriendInvite_Re _Protocol_ = new FriendInvite_Re();
			_Protocol_.retcode = retcode;
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(retcode);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			// Both fields are ints, so their order is all that tells them apart in the stream.
			retcode = _Os_.unmarshal_int();
			localsid = _Os_.unmarshal_int();
			return _Os_;
		}

	}
}
