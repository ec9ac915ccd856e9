/*
 * Reply to GMHide, numbered 1509 after its 1508, carrying gmroleid and is_hide behind a leading
 * retcode.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GMHide_Re : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 1509;
		public int retcode;
		public long gmroleid;
		public sbyte is_hide;
		public uint localsid;
		
		public GMHide_Re() : base(1509, 64, 1)
		{		
			retcode = 0;
			gmroleid = 0L;
			is_hide = 0;
			localsid = 0u;
		}
		
		public override object Clone()
		{
			return new GMHide_Re(){retcode = retcode, gmroleid = gmroleid, is_hide = is_hide, localsid = localsid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(gmroleid);
			os.marshal(is_hide);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			gmroleid = os.unmarshal_long();
			// is_hide is an sbyte here as in GMHide, so the same read applies; changing the type
			// in only one of the two types would make request and reply disagree on the flag.
			is_hide = os.unmarshal_sbyte();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
