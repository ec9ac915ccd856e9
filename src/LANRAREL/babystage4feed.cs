/*
 * Command 4425 carrying babyid and a byte foodid limited to 0..255, both 0 on construction;
 * marshal writes long then byte and unmarshal reads them back in that order.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyStage4Feed : Command
	{	
		public const int COMMAND_TYPE = 4425;
		public long babyid;
		public byte foodid;
		
		public BabyStage4Feed() : base(4425)
		{
			babyid = 0;
			foodid = 0;
		}
		
		public override object Clone()
		{
			return new BabyStage4Feed(){babyid = babyid, foodid = foodid};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(babyid);
			os.marshal(foodid);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			babyid = os.unmarshal_long();
			foodid = os.unmarshal_byte();
			return os;
		}
	}
}
