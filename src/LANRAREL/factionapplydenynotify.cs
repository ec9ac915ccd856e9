/*
 * Protocol message with roleid, factionid, a factionname byte buffer and localsid, encoded and
 * decoded in that order. Clone copies the values and clones the buffer.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionApplyDenyNotify : Protocol
	{	
		public const int PROTOCOL_TYPE = 4250;
		public long	roleid;
		/// <summary>
		/// factionid is an int here, written by marshal and read back with unmarshal_int. The other
		/// messages in this set use a long for factionid, so both ends must use this width for this
		/// message.
		/// </summary>
		public int	factionid;
		public Octets	factionname;
		public uint    localsid;

		public FactionApplyDenyNotify() : base(4250, 1024, 1)
		{
			roleid = 0;
			factionid = 0;
			factionname = new Octets();
			localsid = 0;
		}
		public override object Clone()
		{
			FactionApplyDenyNotify p = new FactionApplyDenyNotify();
			p.roleid = roleid;
			p.factionid = factionid;
			p.factionname = (Octets) factionname.Clone();
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(factionid);
			os.marshal(factionname);
			os.marshal(localsid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();	
			factionid = os.unmarshal_int();	
			factionname = os.unmarshal_Octets();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
