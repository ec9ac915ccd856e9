/*
 * Defines protocol message 145, a reply of six fields: local session id, return code, style, role
 * id, mid and param. All of them are ints except roleid, which is a long.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   聊天服务器返回错误信息
	//   由聊天服务器->网关
	public class Message_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 145;

		public int	localsid;
		public int	retcode;
		public int	style;//   错误类型
		public long	roleid;//   角色ID(如果是-1表示消息所有接收者)
		public int	mid;//   错误信息对应客户端配置ID
		public int	param;//   参数

		public Message_Re() : base(145, 128, 1)
		{
			localsid = 0;
			retcode = 0;
			style = 0;
			roleid = 0L;
			mid = 0;
			param = 0;
		}

		public override Object Clone()
		{
			Message_Re _v_ = new Message_Re();
			_v_.localsid = this.localsid;
			_v_.retcode = this.retcode;
			_v_.style = this.style;
			_v_.roleid = this.roleid;
			_v_.mid = this.mid;
			_v_.param = this.param;
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(retcode);
			os.marshal(style);
			os.marshal(roleid);
			os.marshal(mid);
			os.marshal(param);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			localsid = os.unmarshal_int();
			retcode = os.unmarshal_int();
			style = os.unmarshal_int();
			// roleid is the only 64-bit field and is read with unmarshal_long between style and
			// mid, matching marshal's long overload at the same position.
			roleid = os.unmarshal_long();
			mid = os.unmarshal_int();
			param = os.unmarshal_int();
			return os;
		}

	}
}
