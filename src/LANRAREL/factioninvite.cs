/*
 * Protocol message with roleid, a one-byte flag, invitee, an inviteename byte buffer and localsid.
 * marshal and unmarshal use that order, and Clone clones the name buffer.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionInvite : Protocol
	{	
		public const int PROTOCOL_TYPE = 4205;
		public long	roleid;
		public sbyte	flag;
		public long	invitee;
		public Octets	inviteename;
		public uint    localsid;

		public FactionInvite() : base (4205, 128, 1)
		{
			roleid = 0;
			flag = 0;
			invitee = 0;
			inviteename = new Octets();
			localsid = 0;
		}
		public override object Clone()
		{
			FactionInvite p = new FactionInvite();
			p.roleid = roleid;
			p.flag = flag;
			p.invitee = invitee;
			p.inviteename = (Octets) inviteename.Clone();
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(flag);
			os.marshal(invitee);
			os.marshal(inviteename);
			os.marshal(localsid);
			return os;
		}

		/// <summary>
		/// invitee is read as a long before inviteename. Putting the name first in only one method
		/// would misread every field after roleid and flag.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();	
			flag = os.unmarshal_sbyte();	
			invitee = os.unmarshal_long();	
			inviteename = os.unmarshal_Octets();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
