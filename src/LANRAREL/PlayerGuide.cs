/*
 * Command reporting guide progress as two ints, guide_id then step_id, written and read in that
 * order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
/// <summary>
/// 角色新手引导玩法完成的情况
/// </summary>
	public class PlayerGuide : Command
	{

		public const int COMMAND_TYPE = 4201;

		public int guide_id;//引导id
		public int step_id;//步骤id

		public PlayerGuide()
			: base(4201)
		{
			guide_id = 0;
			step_id = 0;
		}

		public override object Clone()
		{
			return new PlayerGuide
				{
					guide_id = guide_id,
					step_id = step_id,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(guide_id);
			os.marshal(step_id);
			return os;
		}

		/// <summary>
		/// Reads guide_id before step_id to mirror marshal; both are int reads, so a swap would not
		/// fail but would exchange the values.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			guide_id = os.unmarshal_int();
			step_id = os.unmarshal_int();
			return os;
		}

	}
	
}
