/*
 * Command 4438 carrying retcode plus the babyid and skilloutput_id fields of BabyItemCombine
 * (4437), followed by two result ints, result_itemid and result_combine_probability.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyItemCombine_Re : Command
	{	
		public const int COMMAND_TYPE = 4438;
		public int retcode;
		public long babyid;
		public int skilloutput_id;
		public int result_itemid;
		/// <summary>
		/// Carried as a raw int; nothing in this class scales or checks it.
		/// </summary>
		public int result_combine_probability;
		
		public BabyItemCombine_Re() : base(4438)
		{
			retcode = 0;
			babyid = 0;
			skilloutput_id = 0;
			result_itemid = 0;
			result_combine_probability = 0;
		}
		
		public override object Clone()
		{
			return new BabyItemCombine_Re(){retcode = retcode, babyid = babyid, skilloutput_id = skilloutput_id, result_itemid = result_itemid, result_combine_probability = result_combine_probability};
		}
		
		/// <summary>
		/// Order is retcode, babyid, skilloutput_id, result_itemid, result_combine_probability;
		/// four of the five are ints, so unmarshal must keep this exact sequence or values land in
		/// the wrong fields without an error.
		/// </summary>
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(babyid);
			os.marshal(skilloutput_id);
			os.marshal(result_itemid);
			os.marshal(result_combine_probability);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			babyid = os.unmarshal_long();
			skilloutput_id = os.unmarshal_int();
			result_itemid = os.unmarshal_int();
			result_combine_probability = os.unmarshal_int();
			return os;
		}
	}
}
