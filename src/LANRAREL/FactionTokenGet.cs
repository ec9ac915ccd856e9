/*
 * Defines message type 10008, carrying roleid, an Octets server_fill_data and localsid. Unlike the
 * 4xxx faction messages here, it passes 64 and 0 as the base constructor's other arguments.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionTokenGet : Protocol
	{
		public const int PROTOCOL_TYPE = 10008; //protocol constant
		public long roleid;
		public Octets server_fill_data;
		public uint localsid;

		// The constructor of protocol
 		public FactionTokenGet() : base(PROTOCOL_TYPE, 64, 0) 
		{
			roleid = 0;
			server_fill_data = new Octets();
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FactionTokenGet _Protocol_ = new FactionTokenGet();
			_Protocol_.roleid = roleid;
			_Protocol_.server_fill_data = (Octets)server_fill_data.Clone();
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(roleid);
			_Os_.marshal(server_fill_data);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			roleid = _Os_.unmarshal_long();
			// server_fill_data is replaced by the Octets read from the stream; this class neither
			// inspects nor alters its contents.
			server_fill_data = _Os_.unmarshal_Octets();
			localsid = _Os_.unmarshal_uint();
			return _Os_;
		}

	}
}
