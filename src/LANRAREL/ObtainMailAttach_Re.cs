/*
 * Defines protocol message 1216, a reply of local session id, return code, mailid and uint index,
 * written and read in that order.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   邮件系统提取附件请求回复
	//   由gs->gacd
	public class ObtainMailAttach_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 1216;

		public int	localsid;
		public int	retcode;
		public int	mailid;
		public uint	index;

		public ObtainMailAttach_Re() : base(1216, 32, 1)
		{
			localsid = 0;
			retcode = 0;
			mailid = 0;
			index = 0;
		}

		public override Object Clone()
		{
			ObtainMailAttach_Re _v_ = new ObtainMailAttach_Re();
			_v_.localsid = this.localsid;
			_v_.retcode = this.retcode;
			_v_.mailid = this.mailid;
			_v_.index = this.index;
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(retcode);
			os.marshal(mailid);
			os.marshal(index);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			localsid = os.unmarshal_int();
			retcode = os.unmarshal_int();
			mailid = os.unmarshal_int();
			// index is read with unmarshal_uint to match marshal's uint overload. The other three
			// fields are ints, so Clone copies all four as values.
			index = os.unmarshal_uint();
			return os;
		}

	}
}
