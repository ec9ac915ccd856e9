/*
 * Command carrying a signed-byte loading flag and an unsigned-byte percent, written flag first and
 * read back with unmarshal_sbyte and then unmarshal_byte.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class PlayerLoadingPercent : Command
	{
		public const int COMMAND_TYPE = 1208;
	
		public sbyte loading_flag;
		/// <summary>
		/// A byte holds 0 to 255, and nothing in this type keeps the value at or below 100.
		/// </summary>
		public byte percent;

		public PlayerLoadingPercent()
			: base(1208)
		{
			loading_flag = 0;
			percent = 0;
		}

		public override object Clone()
		{
			return new PlayerLoadingPercent
				{
					loading_flag = loading_flag,
					percent = percent,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(loading_flag);
			os.marshal(percent);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			loading_flag = os.unmarshal_sbyte();
			percent = os.unmarshal_byte();
			return os;
		}
	}
}
