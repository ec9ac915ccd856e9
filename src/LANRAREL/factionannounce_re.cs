/*
 * Protocol message returning retcode, roleid, an announce byte buffer and localsid. marshal and
 * unmarshal process them in declaration order, and Clone duplicates the buffer through its own
 * Clone.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionAnnounce_Re : Protocol
	{	
		public const int PROTOCOL_TYPE = 4220;
		public int	retcode;
		public long	roleid;
		public Octets	announce;
		public uint    localsid;

		public FactionAnnounce_Re() : base(4220, 256, 1)
		{
			retcode = 0;
			roleid = 0;
			announce = new Octets();
			localsid = 0;
		}
		public override object Clone()
		{
			FactionAnnounce_Re p = new FactionAnnounce_Re();
			p.retcode = retcode;
			p.roleid = roleid;
			p.announce = (Octets) announce.Clone();
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(announce);
			os.marshal(localsid);
			return os;
		}

		/// <summary>
		/// unmarshal replaces announce with the Octets returned by the stream rather than filling
		/// the one the constructor created.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();	
			roleid = os.unmarshal_long();	
			announce = os.unmarshal_Octets();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
