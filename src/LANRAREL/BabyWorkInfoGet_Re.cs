/*
 * Carries a reply made of the same two int header fields, a return code, an id and a nested work
 * info record. marshal writes the fields in one fixed order and unmarshal reads them in that
 * order. Clone copies the nested record through its own Clone, so the copy does not share it with
 * the source.
 */
using LANRAREL.IO;
using LANRAREL.Common;
namespace LANRAREL
{
	public class BabyWorkInfoGet_Re : Protocol
	{
		public new const int PROTOCOL_TYPE = 9151 /*0x23BF*/;
		public int localsid;
		public int client_data;
		public int retcode;
		public long babyid;
		public Rpcdata.GBabyWorkInfo work_info;
		public BabyWorkInfoGet_Re() : base(9151 /*0x23BF*/, 1000, 1)
		{

			this.localsid = 0;
			this.client_data = 0;
			this.retcode = 0;
			this.babyid = 0;
			// unmarshal fills this existing instance in place rather than assigning a new one, so
			// it must be non-null before decoding starts.
			this.work_info = new Rpcdata.GBabyWorkInfo();
		}

		///<summary>
		/// 自动生成 copy函数
		///</summary>
		public override object Clone()
		{
			return new BabyWorkInfoGet_Re()
			{
				localsid = localsid,
				client_data = client_data,
				retcode = retcode,
				babyid = babyid,
				work_info = (Rpcdata.GBabyWorkInfo)work_info.Clone(),


			};
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(client_data);
			os.marshal(retcode);
			os.marshal(babyid);
			os.marshal(work_info);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			this.localsid = os.unmarshal_int();
			this.client_data = os.unmarshal_int();
			this.retcode = os.unmarshal_int();
			this.babyid = os.unmarshal_long();
			os.unmarshal(this.work_info);
			return os;
		}

	}
}
