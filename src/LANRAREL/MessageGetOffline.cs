/*
 * Defines protocol message 162, which carries a role id and a local session id and converts them
 * to and from an OctetsStream. marshal and unmarshal must keep the same field order and types.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   角色上线时清理有可能发生的离线信息
	//   由网关->聊天服务器
	public class MessageGetOffline : Protocol
	{
		public const int PROTOCOL_TYPE = 162;

		public long	roleid;
		/// <summary>
		/// localsid is written and read as a uint, so a change of type has to be made in both
		/// marshal and unmarshal.
		/// </summary>
		public uint	localsid;

		public MessageGetOffline() : base(162, 64, 1)
		{
			roleid = 0L;
			localsid = 0;
		}

		public override Object Clone()
		{
			MessageGetOffline _v_ = new MessageGetOffline();
			_v_.roleid = this.roleid;
			_v_.localsid = this.localsid;
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(localsid);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			return os;
		}

	}
}
