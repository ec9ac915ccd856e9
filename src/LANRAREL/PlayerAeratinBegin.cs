/*
 * Command with two ints, level and index, written in that order and read back in the same order by
 * unmarshal. Both default to 0.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class PlayerAeratinBegin : Command
	{
		public const int COMMAND_TYPE = 1093;

		public int level;
		public int index;

		public PlayerAeratinBegin()
			: base(1093)
		{
			level = 0;
			index = 0;
		}

		public override object Clone()
		{
			return new PlayerAeratinBegin
				{
					level = level,
					index = index,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(level);
			os.marshal(index);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			level = os.unmarshal_int();
			index = os.unmarshal_int();
			return os;
		}
	}
}
