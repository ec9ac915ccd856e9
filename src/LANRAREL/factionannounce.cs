/*
 * Protocol message pairing roleid and localsid with an announce byte buffer. marshal encodes them
 * as long, Octets and uint in that order, and unmarshal decodes the same sequence.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionAnnounce : Protocol
	{	
		public const int PROTOCOL_TYPE = 4219;
		public long	roleid;
		public Octets	announce;
		public uint    localsid;

		public FactionAnnounce() : base (4219, 256, 1)
		{
			roleid = 0;
			announce = new Octets();
			localsid = 0;
		}
		public override object Clone()
		{
			FactionAnnounce p = new FactionAnnounce();
			p.roleid = roleid;
			// Clone calls Clone on the announce buffer instead of assigning the same Octets
			// reference to the new message.
			p.announce = (Octets) announce.Clone();
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(announce);
			os.marshal(localsid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();	
			announce = os.unmarshal_Octets();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
