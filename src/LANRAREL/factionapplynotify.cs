/*
 * Protocol message with roleid, a rolename byte buffer and localsid. marshal writes long, Octets
 * and uint, and unmarshal reads the same sequence, replacing rolename with the decoded buffer.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionApplyNotify : Protocol
	{	
		public const int PROTOCOL_TYPE = 4211;
		public long	roleid;
		public Octets	rolename;
		public uint    localsid;

		/// <summary>
		/// The first base argument equals PROTOCOL_TYPE, so keep the two in step.
		/// </summary>
		public FactionApplyNotify() : base(4211, 128, 1)
		{
			roleid = 0;
			rolename = new Octets();
			localsid = 0;
		}
		public override object Clone()
		{
			FactionApplyNotify p = new FactionApplyNotify();
			p.roleid = roleid;
			p.rolename = (Octets) rolename.Clone();
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(rolename);
			os.marshal(localsid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();	
			rolename = os.unmarshal_Octets();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
