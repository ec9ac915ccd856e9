/*
 * Protocol message carrying retcode, a flag byte, abdicate_id, abdicate_time and localsid. Clone
 * copies each value field, and marshal and unmarshal handle the five fields in one shared order.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionAbdicate_Re : Protocol
	{	
		public const int PROTOCOL_TYPE = 4234;
		public int	retcode;
		public sbyte	flag;
		public long	abdicate_id;
		public int	abdicate_time;
		public uint    localsid;
		public FactionAbdicate_Re() : base (4234, 128, 1)
		{
			retcode = 0;
			flag = 0;
			abdicate_id = 0;
			abdicate_time = 0;
			localsid = 0;
		}
		public override object Clone()
		{
			FactionAbdicate_Re p = new FactionAbdicate_Re();
			p.retcode = retcode;
			p.flag = flag;
			p.abdicate_id = abdicate_id;
			p.abdicate_time = abdicate_time;
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(flag);
			os.marshal(abdicate_id);
			os.marshal(abdicate_time);
			os.marshal(localsid);
			return os;
		}

		/// <summary>
		/// Reads must mirror marshal exactly: retcode as an int, then sbyte, long, int and uint.
		/// Swapping abdicate_id and abdicate_time would misread every field after them.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();	
			flag = os.unmarshal_sbyte();	
			abdicate_id = os.unmarshal_long();	
			abdicate_time = os.unmarshal_int();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
