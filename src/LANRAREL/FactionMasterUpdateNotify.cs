/*
 * Defines message type 4235, with two role-id longs, old_master and new_master, plus localsid.
 * Clone copies all three values, and marshal/unmarshal keep them in one order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionMasterUpdateNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 4235; //protocol constant
		public long old_master;
		public long new_master;
		public uint localsid;

		// The constructor of protocol
 		public FactionMasterUpdateNotify() : base(PROTOCOL_TYPE, 128, 1) 
		{
			old_master = 0;
			new_master = 0;
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FactionMasterUpdateNotify _Protocol_ = new FactionMasterUpdateNotify();
			_Protocol_.old_master = old_master;
			_Protocol_.new_master = new_master;
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			// old_master precedes new_master on the wire. Because both are longs, swapping the
			// order in only one of marshal or unmarshal would decode without error and silently
			// exchange the two.
			_Os_.marshal(old_master);
			_Os_.marshal(new_master);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			old_master = _Os_.unmarshal_long();
			new_master = _Os_.unmarshal_long();
			localsid = _Os_.unmarshal_uint();
			return _Os_;
		}

	}
}
