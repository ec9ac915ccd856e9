/*
 * Defines message type 4231, carrying a role id, serverid, a factionname as Octets, pagecount and
 * localsid. marshal and unmarshal use the same order. Clone copies the value fields and clones
 * factionname, and unmarshal replaces factionname with the Octets read from the stream.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionQuery : Protocol
	{
		public const int PROTOCOL_TYPE = 4231; //protocol constant
		public long roleid;
		public int serverid;
		public Octets factionname;
		public int pagecount;
		public uint localsid;

		// The constructor of protocol
 		public FactionQuery() : base(PROTOCOL_TYPE, 128, 1) 
		{
			roleid = 0;
			serverid = 0;
			factionname = new Octets();
			pagecount = 0;
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FactionQuery _Protocol_ = new FactionQuery();
			_Protocol_.roleid = roleid;
			_Protocol_.serverid = serverid;
			_Protocol_.factionname = (Octets)factionname.Clone();
			_Protocol_.pagecount = pagecount;
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(roleid);
			_Os_.marshal(serverid);
			// factionname sits between two ints on the wire, so the reader has to get through the
			// whole Octets value before pagecount can be read.
			_Os_.marshal(factionname);
			_Os_.marshal(pagecount);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			roleid = _Os_.unmarshal_long();
			serverid = _Os_.unmarshal_int();
			factionname = _Os_.unmarshal_Octets();
			pagecount = _Os_.unmarshal_int();
			localsid = _Os_.unmarshal_uint();
			return _Os_;
		}

	}
}
