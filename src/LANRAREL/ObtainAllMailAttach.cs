/*
 * Defines protocol message 1225, whose only field is a role id written and read as a long. Unlike
 * messages 1202, 1215 and 1216, it has no local session id.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   邮件系统一键提取附件
	//   由gacd->gs
	public class ObtainAllMailAttach : Protocol
	{
		public const int PROTOCOL_TYPE = 1225;

		public long	roleid;

		public ObtainAllMailAttach() : base(1225, 32, 1)
		{
			roleid = 0L;
		}

		public override Object Clone()
		{
			ObtainAllMailAttach _v_ = new ObtainAllMailAttach();
			_v_.roleid = this.roleid;
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			return os;
		}

	}
}
