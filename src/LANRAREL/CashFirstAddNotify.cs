/*
 * Carries a long role id and an unsigned int localsid, written and read in that order.
 */
using LANRAREL.IO;
using LANRAREL.Common;
namespace LANRAREL
{
	/// <summary>
	/// 钱包首次充值通知客户端--field
	/// </summary>
	public class CashFirstAddNotify : Protocol
	{
		public new const int PROTOCOL_TYPE = 8960 /*0x2300*/;
		public long roleid;
		/// <summary>
		/// Unlike the int localsid fields in the other messages here, this one is uint and is read
		/// with unmarshal_uint. Changing its type means changing both the read call and the value
		/// that marshal writes.
		/// </summary>
		public uint localsid;
		public CashFirstAddNotify() : base(8960 /*0x2300*/, 1024, 1)
		{

			this.roleid = 0;
			this.localsid = 0;
		}

		///<summary>
		/// 自动生成 copy函数
		///</summary>
		public override object Clone()
		{
			return new CashFirstAddNotify()
			{
				roleid = roleid,
				localsid = localsid,

			};
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(localsid);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			this.roleid = os.unmarshal_long();
			this.localsid = os.unmarshal_uint();
			return os;
		}

	}
}
