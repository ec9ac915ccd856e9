/*
 * Command 2304 carrying one byte id, so id ranges 0 to 255; marshal and unmarshal write and read
 * only that byte, and a new instance starts with id 0.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class AstrologyGoldStarConvert : Command
	{	
		public const int COMMAND_TYPE = 2304;
		public byte id;
		
		public AstrologyGoldStarConvert() : base(2304)
		{
			id = 0;
		}
		
		public override object Clone()
		{
			return new AstrologyGoldStarConvert(){id = id};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(id);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			id = os.unmarshal_byte();
			return os;
		}
	}
}
