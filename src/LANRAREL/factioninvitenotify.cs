/*
 * Protocol message holding inviter and invitername, factionid and factionname, invitee and
 * inviteename, then localsid. Each long id is followed by its Octets name, and marshal and
 * unmarshal keep that alternating long and Octets order, ending with the uint localsid.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionInviteNotify : Protocol
	{	
		public const int PROTOCOL_TYPE = 4207;
		public long	inviter;
		public Octets	invitername;
		public long	factionid;
		public Octets	factionname;
		public long	invitee;
		public Octets inviteename;
		public uint    localsid;

		public FactionInviteNotify() : base (4207, 128, 1)
		{
			inviter = 0;
			invitername = new Octets();
			factionid = 0;
			factionname = new Octets();
			invitee = 0;
			inviteename = new Octets();
			localsid = 0;
		}
		/// <summary>
		/// Clone calls Clone on all three name buffers and assigns the ids and localsid directly.
		/// </summary>
		public override object Clone()
		{
			FactionInviteNotify p = new FactionInviteNotify();
			p.inviter = inviter;
			p.invitername = (Octets) invitername.Clone();
			p.factionid = factionid;
			p.factionname = (Octets) factionname.Clone();
			p.invitee = invitee;
			p.inviteename = (Octets) inviteename.Clone();
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(inviter);
			os.marshal(invitername);
			os.marshal(factionid);
			os.marshal(factionname);
			os.marshal(invitee);
			os.marshal(inviteename);
			os.marshal(localsid);
			return os;
		}

		/// <summary>
		/// Decoding alternates long and Octets three times before reaching localsid. Dropping or
		/// reordering one pair on either side shifts every later read.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			inviter = os.unmarshal_long();	
			invitername = os.unmarshal_Octets();	
			factionid = os.unmarshal_long();	
			factionname = os.unmarshal_Octets();	
			invitee = os.unmarshal_long();	
			inviteename = os.unmarshal_Octets();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
