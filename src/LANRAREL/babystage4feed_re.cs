/*
 * Command 4426 carrying an int retcode, a 64-bit babyid and an int energy_value, all 0 on
 * construction.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyStage4Feed_Re : Command
	{	
		public const int COMMAND_TYPE = 4426;
		public int retcode;
		public long babyid;
		public int energy_value;
		
		public BabyStage4Feed_Re() : base(4426)
		{
			retcode = 0;
			babyid = 0;
			energy_value = 0;
		}
		
		public override object Clone()
		{
			return new BabyStage4Feed_Re(){retcode = retcode, babyid = babyid, energy_value = energy_value};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// Order is retcode, babyid, energy_value; the two ints are separated by the long, so
			// unmarshal must read int, long, int to stay aligned with what marshal wrote.
			os.marshal(retcode);
			os.marshal(babyid);
			os.marshal(energy_value);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			babyid = os.unmarshal_long();
			energy_value = os.unmarshal_int();
			return os;
		}
	}
}
