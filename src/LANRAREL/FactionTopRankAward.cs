/*
 * Defines message type 4246, carrying only roleid and localsid, and passes 32 and 1 to the base
 * constructor. Clone copies both values.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionTopRankAward : Protocol
	{
		public const int PROTOCOL_TYPE = 4246; //protocol constant
		public long roleid;
		public uint localsid;

		// The constructor of protocol
 		public FactionTopRankAward() : base(PROTOCOL_TYPE, 32, 1) 
		{
			roleid = 0;
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FactionTopRankAward _Protocol_ = new FactionTopRankAward();
			_Protocol_.roleid = roleid;
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			// The long roleid is written before the uint localsid, and unmarshal must read them in
			// that same order and width.
			_Os_.marshal(roleid);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			roleid = _Os_.unmarshal_long();
			localsid = _Os_.unmarshal_uint();
			return _Os_;
		}

	}
}
