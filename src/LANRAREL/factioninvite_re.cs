/*
 * Protocol message carrying retcode, a one-byte flag, an inviteename byte buffer and localsid. It
 * is encoded as int, sbyte, Octets and uint, and decoded in that same order.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionInvite_Re : Protocol
	{	
		public const int PROTOCOL_TYPE = 4206;
		public int	retcode;
		public sbyte 	flag;
		public Octets	inviteename;
		public uint    localsid;

		public FactionInvite_Re() : base (4206, 128, 1)
		{
			retcode = 0;
			flag = 0;
			inviteename = new Octets();
			localsid = 0;
		}
		/// <summary>
		/// Clone copies the value fields and calls Clone on inviteename instead of assigning the
		/// same buffer reference.
		/// </summary>
		public override object Clone()
		{
			FactionInvite_Re p = new FactionInvite_Re();
			p.retcode = retcode;
			p.flag = flag;
			p.inviteename = (Octets) inviteename.Clone();
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(flag);
			os.marshal(inviteename);
			os.marshal(localsid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();	
			flag = os.unmarshal_sbyte();	
			inviteename = os.unmarshal_Octets();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
