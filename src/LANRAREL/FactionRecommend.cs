/*
 * Defines message type 4243, carrying two role ids, roleid and recommend_roleid, plus localsid.
 * All fields are value types, so Clone is a plain copy, and marshal/unmarshal keep the order
 * roleid, recommend_roleid, localsid.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionRecommend : Protocol
	{
		public const int PROTOCOL_TYPE = 4243; //protocol constant
		public long roleid;
		public long recommend_roleid;
		public uint localsid;

		// The constructor of protocol
 		public FactionRecommend() : base(PROTOCOL_TYPE, 1024, 1) 
		{
			roleid = 0;
			recommend_roleid = 0;
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FactionRecommend _Protocol_ = new FactionRecommend();
			_Protocol_.roleid = roleid;
			_Protocol_.recommend_roleid = recommend_roleid;
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(roleid);
			// Both ids are longs, so a swapped order between writer and reader would still decode
			// but would exchange the two ids.
			_Os_.marshal(recommend_roleid);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			roleid = _Os_.unmarshal_long();
			recommend_roleid = _Os_.unmarshal_long();
			localsid = _Os_.unmarshal_uint();
			return _Os_;
		}

	}
}
