/*
 * Command 4401 carrying an int retcode and a nested GBabyStage1Info record, written in that order;
 * the record handles its own encoding through the stream.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyCreate_Re : Command
	{	
		public const int COMMAND_TYPE = 4401;
		public int retcode;
		public LANRAREL.Rpcdata.GBabyStage1Info baby;
		
		public BabyCreate_Re() : base(4401)
		{
			retcode = 0;
			baby = new LANRAREL.Rpcdata.GBabyStage1Info();
		}
		
		public override object Clone()
		{
			return new BabyCreate_Re(){retcode = retcode, baby = (LANRAREL.Rpcdata.GBabyStage1Info)baby.Clone()};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(baby);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			// Decodes into the record created by the constructor, so baby has to be non-null
			// before this call.
			os.unmarshal(baby);
			return os;
		}
	}
}
