/*
 * Carries a request made of two int fields and two long ids. marshal writes them and unmarshal
 * reads them back in one fixed order.
 */
using LANRAREL.IO;
using LANRAREL.Common;
namespace LANRAREL
{
	public class BabyWorkInfoGet : Protocol
	{
		public new const int PROTOCOL_TYPE = 9150 /*0x23BE*/;
		public int localsid;
		public int client_data;
		public long roleid;
		public long babyid;
		public BabyWorkInfoGet() : base(9150 /*0x23BE*/, 1000, 1)
		{

			this.localsid = 0;
			this.client_data = 0;
			this.roleid = 0;
			this.babyid = 0;
		}

		///<summary>
		/// 自动生成 copy函数
		///</summary>
		public override object Clone()
		{
			return new BabyWorkInfoGet()
			{
				localsid = localsid,
				client_data = client_data,
				roleid = roleid,
				babyid = babyid,


			};
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			// Field order here is the wire order. unmarshal must read localsid, client_data,
			// roleid and babyid in this same sequence and with the same widths, or every later
			// field is decoded from the wrong bytes.
			os.marshal(localsid);
			os.marshal(client_data);
			os.marshal(roleid);
			os.marshal(babyid);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			this.localsid = os.unmarshal_int();
			this.client_data = os.unmarshal_int();
			this.roleid = os.unmarshal_long();
			this.babyid = os.unmarshal_long();
			return os;
		}

	}
}
