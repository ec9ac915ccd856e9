/*
 * Defines message type 10004, with an Octets userid, roleid and an sbyte flag. It has no localsid
 * field, unlike most messages in these files.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FlowTraceLog : Protocol
	{
		public const int PROTOCOL_TYPE = 10004; //protocol constant
		public Octets userid;
		public long roleid;
		public sbyte flag;

		// The constructor of protocol
 		public FlowTraceLog() : base(PROTOCOL_TYPE, 128, 0) 
		{
			userid = new Octets();
			roleid = 0;
			flag = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FlowTraceLog _Protocol_ = new FlowTraceLog();
			_Protocol_.userid = (Octets)userid.Clone();
			_Protocol_.roleid = roleid;
			_Protocol_.flag = flag;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			// userid is the first field on the wire, so the reader must get through its Octets
			// value before reaching roleid and flag.
			_Os_.marshal(userid);
			_Os_.marshal(roleid);
			_Os_.marshal(flag);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			userid = _Os_.unmarshal_Octets();
			roleid = _Os_.unmarshal_long();
			flag = _Os_.unmarshal_sbyte();
			return _Os_;
		}

	}
}
