/*
 * Protocol message carrying retcode, roleid, expellee, an expellee_name byte buffer and localsid.
 * marshal and unmarshal follow that order, and Clone clones the name buffer.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionExpel_Re : Protocol
	{	
		public const int PROTOCOL_TYPE = 4214;
		public int	retcode;
		public long	roleid;
		public long	expellee;
		public Octets	expellee_name;
		public uint    localsid;

		public FactionExpel_Re() : base(4214, 128, 1)
		{
			retcode = 0;
			roleid = 0;
			expellee = 0;
			expellee_name = new Octets();
			localsid = 0;
		}
		public override object Clone()
		{
			FactionExpel_Re p = new FactionExpel_Re();
			p.retcode = retcode;
			p.roleid = roleid;
			p.expellee = expellee;
			p.expellee_name = (Octets) expellee_name.Clone();
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(expellee);
			os.marshal(expellee_name);
			os.marshal(localsid);
			return os;
		}

		/// <summary>
		/// expellee_name is read as Octets between the longs and the uint. The field is replaced
		/// with the decoded buffer rather than filled in place.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();	
			roleid = os.unmarshal_long();	
			expellee = os.unmarshal_long();	
			expellee_name = os.unmarshal_Octets();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
