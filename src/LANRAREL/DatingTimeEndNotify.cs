/*
 * Tells a role its dating time is over, as protocol type 8618, sending the role id and then the
 * session id. It has the same two-field layout as DatingRoomInvite but a different type id.
 */
namespace LANRAREL
{
	public class DatingTimeEndNotify : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8618;
		public long roleid;
		public int localsid;

		public DatingTimeEndNotify() : base(PROTOCOL_TYPE, 4096, 1)
		{
			roleid = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new DatingTimeEndNotify
			{
				roleid = roleid,
				localsid = localsid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(localsid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
