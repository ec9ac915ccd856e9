/*
 * Defines message type 4244, holding retcode, roleid, recommend_roleid, recommend_rolename and
 * localsid. Clone copies the numbers and clones the name, and marshal/unmarshal share the same
 * field order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionRecommend_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 4244; //protocol constant
		public int retcode;
		public long roleid;
		public long recommend_roleid;
		public Octets recommend_rolename;
		public uint localsid;

		// The constructor of protocol
 		public FactionRecommend_Re() : base(PROTOCOL_TYPE, 1024, 1) 
		{
			retcode = 0;
			roleid = 0;
			recommend_roleid = 0;
			recommend_rolename = new Octets();
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FactionRecommend_Re _Protocol_ = new FactionRecommend_Re();
			_Protocol_.retcode = retcode;
			_Protocol_.roleid = roleid;
			_Protocol_.recommend_roleid = recommend_roleid;
			_Protocol_.recommend_rolename = (Octets)recommend_rolename.Clone();
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(retcode);
			// retcode comes first, then the two role ids as longs. recommend_rolename follows
			// them, so the reader must get through that Octets value before it reaches localsid.
			_Os_.marshal(roleid);
			_Os_.marshal(recommend_roleid);
			_Os_.marshal(recommend_rolename);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			retcode = _Os_.unmarshal_int();
			roleid = _Os_.unmarshal_long();
			recommend_roleid = _Os_.unmarshal_long();
			// The name is replaced with a new Octets from the stream rather than filled into the
			// existing one.
			recommend_rolename = _Os_.unmarshal_Octets();
			localsid = _Os_.unmarshal_uint();
			return _Os_;
		}

	}
}
