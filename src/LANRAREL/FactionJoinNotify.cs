/*
 * Defines message type 4212, which holds a role id and name, a faction id and name, a MemberInfo
 * and localsid, and moves them to and from an OctetsStream. marshal and unmarshal visit the six
 * fields in one fixed order that forms the wire layout, so both must change together.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionJoinNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 4212; //protocol constant
		public long roleid;
		public Octets rolename;
		public long factionid;
		public Octets factionname;
		public MemberInfo info;
		public uint localsid;

		// The constructor of protocol
 		public FactionJoinNotify() : base(PROTOCOL_TYPE, 1024, 1) 
		{
			roleid = 0;
			rolename = new Octets();
			factionid = 0;
			factionname = new Octets();
			info = new MemberInfo();
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FactionJoinNotify _Protocol_ = new FactionJoinNotify();
			_Protocol_.roleid = roleid;
			_Protocol_.rolename = (Octets)rolename.Clone();
			_Protocol_.factionid = factionid;
			_Protocol_.factionname = (Octets)factionname.Clone();
			_Protocol_.info = (MemberInfo)info.Clone();
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(roleid);
			_Os_.marshal(rolename);
			_Os_.marshal(factionid);
			_Os_.marshal(factionname);
			_Os_.marshal(info);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			roleid = _Os_.unmarshal_long();
			rolename = _Os_.unmarshal_Octets();
			factionid = _Os_.unmarshal_long();
			factionname = _Os_.unmarshal_Octets();
			// info is never reassigned: the stream decodes into the MemberInfo the constructor
			// made. The Octets fields, by contrast, are replaced by freshly read objects.
			_Os_.unmarshal(info);
			localsid = _Os_.unmarshal_uint();
			return _Os_;
		}

	}
}
