/*
 * Defines message type 4225, carrying a role id, page and pagecount ints, a server_id and
 * localsid. It only holds and serializes these values: marshal and unmarshal use the same
 * five-field order, and Clone copies each field directly because none is a reference type.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionList : Protocol
	{
		public const int PROTOCOL_TYPE = 4225; //protocol constant
		public long roleid;
		public int page;
		public int pagecount;
		public int server_id;
		public uint localsid;

		// The constructor of protocol
 		public FactionList() : base(PROTOCOL_TYPE, 128, 1) 
		{
			roleid = 0;
			page = 0;
			pagecount = 0;
			server_id = 0;
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FactionList _Protocol_ = new FactionList();
			_Protocol_.roleid = roleid;
			_Protocol_.page = page;
			_Protocol_.pagecount = pagecount;
			_Protocol_.server_id = server_id;
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(roleid);
			// page and pagecount go out as plain ints with no range check here, so zero or
			// negative values are sent unchanged.
			_Os_.marshal(page);
			_Os_.marshal(pagecount);
			_Os_.marshal(server_id);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			roleid = _Os_.unmarshal_long();
			page = _Os_.unmarshal_int();
			pagecount = _Os_.unmarshal_int();
			server_id = _Os_.unmarshal_int();
			localsid = _Os_.unmarshal_uint();
			return _Os_;
		}

	}
}
