/*
 * Encodes an enter-world request as protocol type 72 with the role id, a provider link id, lock
 * time, timeout, a signed-byte lock flag, a world tag and an unsigned session id. EnterWorld_Re
 * uses type 144 and carries only a result code, the session id and the role id.
 */
namespace LANRAREL
{
	public class EnterWorld : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 72;
		public long roleid;
		public int provider_link_id;
		public int locktime;
		public int timeout;
		public sbyte lockopen;
		public int world_tag;
		public uint localsid;

		public EnterWorld() : base(PROTOCOL_TYPE, 64, 101)
		{
			roleid = 0;
			provider_link_id = 0;
			locktime = 0;
			timeout = 0;
			lockopen = 0;
			world_tag = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new EnterWorld
			{
				roleid = roleid,
				provider_link_id = provider_link_id,
				locktime = locktime,
				timeout = timeout,
				lockopen = lockopen,
				world_tag = world_tag,
				localsid = localsid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(provider_link_id);
			os.marshal(locktime);
			os.marshal(timeout);
			os.marshal(lockopen);
			os.marshal(world_tag);
			os.marshal(localsid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			provider_link_id = os.unmarshal_int();
			locktime = os.unmarshal_int();
			timeout = os.unmarshal_int();
			// lockopen is one signed byte; reading it at any other width would shift world_tag and
			// localsid.
			lockopen = os.unmarshal_sbyte();
			world_tag = os.unmarshal_int();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
