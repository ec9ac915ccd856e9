/*
 * Defines message type 10009, holding retcode, roleid, a token as Octets and localsid, and passes
 * 1024 and 0 to the base constructor. Clone clones token and copies the rest; marshal and
 * unmarshal follow the same field order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionTokenGet_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 10009; //protocol constant
		public int retcode;
		public long roleid;
		public Octets token;
		public uint localsid;

		// The constructor of protocol
 		public FactionTokenGet_Re() : base(PROTOCOL_TYPE, 1024, 0) 
		{
			retcode = 0;
			roleid = 0;
			token = new Octets();
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FactionTokenGet_Re _Protocol_ = new FactionTokenGet_Re();
			_Protocol_.retcode = retcode;
			_Protocol_.roleid = roleid;
			_Protocol_.token = (Octets)token.Clone();
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(retcode);
			_Os_.marshal(roleid);
			_Os_.marshal(token);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			retcode = _Os_.unmarshal_int();
			roleid = _Os_.unmarshal_long();
			// token is replaced rather than filled in place; the class stores whatever bytes
			// arrive and does no checks of its own.
			token = _Os_.unmarshal_Octets();
			localsid = _Os_.unmarshal_uint();
			return _Os_;
		}

	}
}
