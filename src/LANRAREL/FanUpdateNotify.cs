/*
 * Defines message type 313, carrying roleid, a byte oper, a GFanInfo record and localsid. Clone
 * clones fan and copies the rest; marshal and unmarshal follow the same order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FanUpdateNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 313; //protocol constant
		public long roleid;
		/// <summary>
		/// oper is an unsigned byte, 0 to 255; this class neither checks nor names its values.
		/// </summary>
		public byte oper;
		public GFanInfo fan;
		public uint localsid;

		// The constructor of protocol
 		public FanUpdateNotify() : base(PROTOCOL_TYPE, 1024, 1) 
		{
			roleid = 0;
			oper = 0;
			fan = new GFanInfo();
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FanUpdateNotify _Protocol_ = new FanUpdateNotify();
			_Protocol_.roleid = roleid;
			_Protocol_.oper = oper;
			_Protocol_.fan = (GFanInfo)fan.Clone();
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(roleid);
			_Os_.marshal(oper);
			_Os_.marshal(fan);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			roleid = _Os_.unmarshal_long();
			oper = _Os_.unmarshal_byte();
			// fan keeps the GFanInfo made by the constructor and is decoded into it.
			_Os_.unmarshal(fan);
			localsid = _Os_.unmarshal_uint();
			return _Os_;
		}

	}
}
