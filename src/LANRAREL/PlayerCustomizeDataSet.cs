/*
 * Request carrying one opaque Octets blob of customize data, passed whole to the stream on write.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//设置玩家定制信息(客户端请求)
	public class PlayerCustomizeDataSet : Command
	{
		public const int COMMAND_TYPE = 2054;

		public Octets customize_data;//< 定制信息

		public PlayerCustomizeDataSet()
			: base(2054)
		{
			customize_data = new Octets();
		}

		public override object Clone()
		{
			return new PlayerCustomizeDataSet
				{
					customize_data = (Octets)customize_data.Clone(),
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(customize_data);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			// Unlike the vector fields elsewhere, this replaces customize_data with the object
			// that unmarshal_Octets returns instead of filling the existing one.
			customize_data = os.unmarshal_Octets();
			return os;
		}
	}
}
