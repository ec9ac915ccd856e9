/*
 * Encodes a friend removal as protocol type 318 with the acting role id, the friend's id and an
 * unsigned session id. DelFriend_Re, type 319, drops the acting role id and keeps friendid and
 * localsid.
 */
namespace LANRAREL
{
	public class DelFriend : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 318;
		public long roleid;
		public long friendid;
		public uint localsid;

		public DelFriend() : base(PROTOCOL_TYPE, 32, 1)
		{
			roleid = 0;
			friendid = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new DelFriend
			{
				roleid = roleid,
				friendid = friendid,
				localsid = localsid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(friendid);
			os.marshal(localsid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			friendid = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
