/*
 * Notification carrying just a MoveInfo. Both directions go through the stream's object overloads,
 * and unmarshal fills the instance made in the constructor.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class PlayerMoveNotify : Command
	{
		public const int COMMAND_TYPE = 1010;

		public MoveInfo info;

		public PlayerMoveNotify()
			: base(1010)
		{
			info = new MoveInfo();
		}

		public override object Clone()
		{
			return new PlayerMoveNotify
				{
					info = (MoveInfo)info.Clone()
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(info);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(info);
			return os;
		}
	}
}
