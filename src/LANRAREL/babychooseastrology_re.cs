/*
 * Command 4403 repeating babyid and astrology from BabyChooseAstrology (4402) with an int retcode
 * placed between them.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyChooseAstrology_Re : Command
	{	
		public const int COMMAND_TYPE = 4403;
		public long babyid;
		public int retcode;
		public int astrology;
		
		public BabyChooseAstrology_Re() : base(4403)
		{
			babyid = 0;
			retcode = 0;
			astrology = 0;
		}
		
		public override object Clone()
		{
			return new BabyChooseAstrology_Re(){babyid = babyid, retcode = retcode, astrology = astrology};
		}
		
		/// <summary>
		/// Wire order is babyid, retcode, astrology; because retcode and astrology are both ints,
		/// swapping their reads in unmarshal would not fail but would silently exchange the two
		/// values.
		/// </summary>
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(babyid);
			os.marshal(retcode);
			os.marshal(astrology);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			babyid = os.unmarshal_long();
			retcode = os.unmarshal_int();
			astrology = os.unmarshal_int();
			return os;
		}
	}
}
