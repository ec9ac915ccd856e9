/*
 * Encodes removal of a member from the black list as protocol type 327. It holds the owner role
 * id, the member id and an unsigned session id, in the same layout as DelFriend but with its own
 * type id.
 */
namespace LANRAREL
{
	public class DelFromBlackList : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 327;
		public long roleid;
		public long memberid;
		public uint localsid;

		public DelFromBlackList() : base(PROTOCOL_TYPE, 32, 1)
		{
			roleid = 0;
			memberid = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new DelFromBlackList
			{
				roleid = roleid,
				memberid = memberid,
				localsid = localsid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(memberid);
			os.marshal(localsid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			memberid = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
