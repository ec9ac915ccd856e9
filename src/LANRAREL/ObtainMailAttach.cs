/*
 * Defines protocol message 1215, a request naming a role id, a mailid, a uint index and a local
 * session id, serialised in that order.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   邮件系统提取附件请求
	//   由gacd->gs
	public class ObtainMailAttach : Protocol
	{
		public const int PROTOCOL_TYPE = 1215;

		public long	roleid;
		public int	mailid;
		/// <summary>
		/// index is a uint, so it cannot be negative, and message 1216 carries mailid and index
		/// with the same types.
		/// </summary>
		public uint	index;
		public int	localsid;

		public ObtainMailAttach() : base(1215, 32, 1)
		{
			roleid = 0L;
			mailid = 0;
			index = 0;
			localsid = 0;
		}

		public override Object Clone()
		{
			ObtainMailAttach _v_ = new ObtainMailAttach();
			_v_.roleid = this.roleid;
			_v_.mailid = this.mailid;
			_v_.index = this.index;
			_v_.localsid = this.localsid;
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(mailid);
			os.marshal(index);
			os.marshal(localsid);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			mailid = os.unmarshal_int();
			index = os.unmarshal_uint();
			localsid = os.unmarshal_int();
			return os;
		}

	}
}
