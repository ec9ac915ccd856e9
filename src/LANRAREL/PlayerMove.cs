/*
 * Movement command holding a MoveInfo object, a ushort stamp and an sbyte dest flag, written in
 * that order. unmarshal fills info in place and then reads the two scalars.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	// NOTICE! 移动同步协议
	public class PlayerMove : Command
	{
		public const int COMMAND_TYPE = 1009;

		public MoveInfo info;
		/// <summary>
		/// Declared as a ushort, so the counter runs from 0 to 65535.
		/// </summary>
		public ushort stamp; // 只是计数器
		public sbyte dest; //是否是目标同步

		public PlayerMove()
			: base(1009)
		{
			info = new MoveInfo();
			stamp = 0;
			dest = 0; 
		}

		public override object Clone()
		{
			return new PlayerMove
				{
					info = (MoveInfo)info.Clone(),
					stamp = stamp,
					dest = dest
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(info);
			os.marshal(stamp);
			os.marshal(dest);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(info);
			stamp = os.unmarshal_ushort();
			dest = os.unmarshal_sbyte();
			return os;
		}
	}
}
