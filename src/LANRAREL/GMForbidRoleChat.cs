/*
 * Asks to forbid chat for forbid_roleid for duration_seconds, as protocol 1502, with a free-form
 * reason held in Octets; marshal and unmarshal share one field order ending in localsid.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GMForbidRoleChat : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 1502;
		public long gmroleid;
		public long forbid_roleid;
		public int duration_seconds;
		public Octets reason;
		public uint localsid;
		
		public GMForbidRoleChat() : base(1502, 64, 1)
		{		
			gmroleid = 0L;
			forbid_roleid = 0L;
			duration_seconds = 0;
			// reason starts as an empty Octets, so marshal can run before any reason is set
			// without handing the stream a null.
			reason = new Octets();
			localsid = 0u;
		}
		
		public override object Clone()
		{
			return new GMForbidRoleChat(){gmroleid = gmroleid, forbid_roleid = forbid_roleid, duration_seconds = duration_seconds, reason = (Octets)reason.Clone(), localsid = localsid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(gmroleid);
			os.marshal(forbid_roleid);
			os.marshal(duration_seconds);
			os.marshal(reason);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			gmroleid = os.unmarshal_long();
			forbid_roleid = os.unmarshal_long();
			duration_seconds = os.unmarshal_int();
			// reason is replaced by the Octets read from the stream rather than filled in place.
			reason = os.unmarshal_Octets();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
