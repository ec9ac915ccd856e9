/*
 * Protocol message with roleid, a rolename byte buffer, a flag byte and contribute, marshalled and
 * unmarshalled in that order.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionContributeNotify : Protocol
	{	
		public const int PROTOCOL_TYPE = 4239;
		public long	roleid;
		public Octets	rolename;
		public sbyte	flag;
		public int	contribute;

		/// <summary>
		/// Unlike every other message in this set, it has no localsid field, so its encoding ends
		/// with the int contribute.
		/// </summary>
		public FactionContributeNotify() : base(4239, 128, 1)
		{
			roleid = 0;
			rolename = new Octets();
			flag = 0;
			contribute = 0;
		}
		public override object Clone()
		{
			FactionContributeNotify p = new FactionContributeNotify();
			p.roleid = roleid;
			p.rolename = (Octets) rolename.Clone();
			p.flag = flag;
			p.contribute = contribute;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(rolename);
			os.marshal(flag);
			os.marshal(contribute);
			return os;
		}

		/// <summary>
		/// rolename is decoded as Octets between roleid and flag, so flag and contribute are read
		/// only after it.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();	
			rolename = os.unmarshal_Octets();	
			flag = os.unmarshal_sbyte();	
			contribute = os.unmarshal_int();	
			return os;
		}
	}
};
