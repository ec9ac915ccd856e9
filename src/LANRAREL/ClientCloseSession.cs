/*
 * Carries one int field, reserved1, as its only payload. marshal writes it, unmarshal reads it,
 * and Clone copies just that value.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	/// <summary>
	/// 协议 ClientCloseSession
	/// </summary>
	public class ClientCloseSession : Protocol
	{
		public new const int PROTOCOL_TYPE = 100001 /*0x186A1*/;
		public int reserved1;
		public ClientCloseSession() : base(100001 /*0x186A1*/, 32, 1)
		{
			// Defaults to zero, so a message sent without setting this field marshals a zero int.
			this.reserved1 = 0;
		}

		///<summary>
		/// 自动生成 copy函数
		///</summary>
		public override object Clone()
		{
			return new ClientCloseSession()
			{
				reserved1 = reserved1,
			};
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(reserved1);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			this.reserved1 = os.unmarshal_int();
			return os;
		}
	}
}
