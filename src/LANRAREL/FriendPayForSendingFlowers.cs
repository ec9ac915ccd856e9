/*
 * Carries a paid flower-sending request between roleid and friendid as protocol 357. The
 * constructor zeroes every field, and marshal writes the six fields in declaration order.
 * unmarshal reads them back in that same order, so the two methods together define the wire layout
 * and must be edited in step.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class FriendPayForSendingFlowers : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 357;
		public long roleid;
		public long friendid;
		public int flower_cfgid;
		public int money;
		public int cash;
		public int localsid;
		
		/// <summary>
		/// The first base argument repeats PROTOCOL_TYPE; changing one without the other leaves
		/// them disagreeing.
		/// </summary>
		public FriendPayForSendingFlowers() : base(357, 32, 1)
		{		
			roleid = 0L;
			friendid = 0L;
			flower_cfgid = 0;
			money = 0;
			cash = 0;
			localsid = 0;
		}
		
		public override object Clone()
		{
			return new FriendPayForSendingFlowers(){roleid = roleid, friendid = friendid, flower_cfgid = flower_cfgid, money = money, cash = cash, localsid = localsid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(friendid);
			os.marshal(flower_cfgid);
			os.marshal(money);
			os.marshal(cash);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			friendid = os.unmarshal_long();
			flower_cfgid = os.unmarshal_int();
			money = os.unmarshal_int();
			cash = os.unmarshal_int();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
