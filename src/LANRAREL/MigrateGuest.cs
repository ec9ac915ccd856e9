/*
 * Defines protocol message 19, which carries an identity and a userid as raw Octets, plus a uint
 * local session id and an int server_id. The fields are serialised in the order identity,
 * localsid, userid, server_id.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   由Cache->Cache  ARMORY KX系统中帐号交换
	//   ARMORY玩家档案迁移,取得临时通行证 (guest从登陆服离开)
	public class MigrateGuest : Protocol
	{
		public const int PROTOCOL_TYPE = 19;

		public Octets	identity;
		public uint	localsid;
		public Octets	userid;
		public int	server_id;

		public MigrateGuest() : base(19, 256, 1)
		{
			identity = new Octets();
			localsid = 0;
			userid = new Octets();
			server_id = 0;
		}

		public override Object Clone()
		{
			MigrateGuest _v_ = new MigrateGuest();
			// Each Octets field is cloned through Octets.Clone, while localsid and server_id are
			// copied as values.
			_v_.identity = (Octets)this.identity.Clone();
			_v_.localsid = this.localsid;
			_v_.userid = (Octets)this.userid.Clone();
			_v_.server_id = this.server_id;
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(identity);
			os.marshal(localsid);
			os.marshal(userid);
			os.marshal(server_id);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			identity = os.unmarshal_Octets();
			localsid = os.unmarshal_uint();
			userid = os.unmarshal_Octets();
			server_id = os.unmarshal_int();
			return os;
		}

	}
}
