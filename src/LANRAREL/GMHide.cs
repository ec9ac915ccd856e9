/*
 * Sets whether gmroleid is hidden, as protocol 1508, carrying the flag as a signed byte between
 * the role id and localsid.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GMHide : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 1508;
		public long gmroleid;
		public sbyte is_hide;
		public uint localsid;
		
		public GMHide() : base(1508, 64, 1)
		{		
			gmroleid = 0L;
			is_hide = 0;
			localsid = 0u;
		}
		
		public override object Clone()
		{
			return new GMHide(){gmroleid = gmroleid, is_hide = is_hide, localsid = localsid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(gmroleid);
			os.marshal(is_hide);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			gmroleid = os.unmarshal_long();
			// is_hide is an sbyte, so it pairs with unmarshal_sbyte; FriendStatus declares its
			// flag as a byte and uses the unsigned call instead.
			is_hide = os.unmarshal_sbyte();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
