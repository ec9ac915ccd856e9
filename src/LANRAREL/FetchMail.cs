/*
 * Defines message type 1200, carrying roleid, an int filter and localsid. Here localsid is an int
 * rather than the uint used by the faction messages.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FetchMail : Protocol
	{
		public const int PROTOCOL_TYPE = 1200; //protocol constant
		public long roleid;
		public int filter;
		public int localsid;

		// The constructor of protocol
 		public FetchMail() : base(PROTOCOL_TYPE, 366200, 1) 
		{
			roleid = 0;
			filter = 0;
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FetchMail _Protocol_ = new FetchMail();
			_Protocol_.roleid = roleid;
			_Protocol_.filter = filter;
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(roleid);
			_Os_.marshal(filter);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			roleid = _Os_.unmarshal_long();
			filter = _Os_.unmarshal_int();
			// localsid is read as int to match the int marshal writes; both sides must keep the
			// same type for the stream to decode.
			localsid = _Os_.unmarshal_int();
			return _Os_;
		}

	}
}
