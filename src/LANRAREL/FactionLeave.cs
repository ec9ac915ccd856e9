/*
 * Defines message type 4215, carrying a role id and localsid. Clone copies both values, and
 * marshal/unmarshal write and read them in the same order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionLeave : Protocol
	{
		public const int PROTOCOL_TYPE = 4215; //protocol constant
		public long roleid;
		public uint localsid;

		// The constructor of protocol
 		public FactionLeave() : base(PROTOCOL_TYPE, 128, 1) 
		{
			roleid = 0;
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FactionLeave _Protocol_ = new FactionLeave();
			_Protocol_.roleid = roleid;
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(roleid);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			roleid = _Os_.unmarshal_long();
			// Read as uint to match the uint that marshal writes; a different read width would
			// leave the stream at the wrong position.
			localsid = _Os_.unmarshal_uint();
			return _Os_;
		}

	}
}
