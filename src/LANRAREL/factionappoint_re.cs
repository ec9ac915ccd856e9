/*
 * Protocol message carrying retcode, roleid, candidate, a one-byte title and localsid. Every field
 * is a value type, so Clone copies them directly, and marshal and unmarshal process them in
 * declaration order.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionAppoint_Re : Protocol
	{	
		public const int PROTOCOL_TYPE = 4222;
		public int	retcode;
		public long	roleid;
		public long	candidate;
		public sbyte	title;
		public uint    localsid;

		public FactionAppoint_Re() : base (4222, 128, 1)
		{
			retcode = 0;
			roleid = 0;
			candidate = 0;
			title = 0;
			localsid = 0;
		}
		public override object Clone()
		{
			FactionAppoint_Re p = new FactionAppoint_Re();
			p.retcode = retcode;
			p.roleid = roleid;
			p.candidate = candidate;
			p.title = title;
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(candidate);
			os.marshal(title);
			os.marshal(localsid);
			return os;
		}

		/// <summary>
		/// Decoding reads the int retcode first, then the two longs, the sbyte title and the uint
		/// localsid, matching marshal one to one.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();	
			roleid = os.unmarshal_long();	
			candidate = os.unmarshal_long();	
			title = os.unmarshal_sbyte();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
