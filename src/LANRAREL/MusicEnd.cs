/*
 * Holds the end-of-song result: score list, star-collection pairs, four float multipliers, buffs
 * and question answers. marshal writes these eight fields in declaration order, and unmarshal
 * reads them back in the same order, with the four floats in the middle. The vectors are filled in
 * place on the instances made in the constructor, while the floats are assigned from the stream.
 * Clone copies the floats by value and each vector through its own Clone call.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//单机音游曲目结说（包括答题模式）
	public class MusicEnd : Command
	{
		public const int COMMAND_TYPE = 1066;

		//中途放弃时是空的(<配表GPair.first, 连击的分数/星星数>)
		public RpcDataVector<PlayerDanceScore> scorelist;

		//采集星星的统计结果
		//与之前废弃的动能守恒到能量转换公式是 F=Q/λ
		//Q-音游的星星总能量(<配表GPair.first, 星星>)
		//λ-本次采取波长
		//F-最后获得的辟界之匙(<动能大小, 辟界之匙数量>)
		public RpcDataVector<GPair> collectstarpairs;

		//人民币玩家经验加成系数
		public float vip_exp_add_factor;
		//人民币玩家铜钱加成系数
		public float vip_money_add_factor;
		//服务器经验加成系数
		public float server_exp_add_rate;
		//服务器铜钱加成系数
		public float server_money_add_rate;

		/// <summary>
		/// Buff entries, serialized after the four multipliers and before the question results.
		/// </summary>
		public RpcDataVector<Buff> buffs;

		// 问答结果。第一个gpair是题号，第二个是选项
		public RpcDataVector<GPair> questiondance_result;

		public MusicEnd() : base(1066)
		{
			scorelist = new RpcDataVector<PlayerDanceScore>();
			collectstarpairs = new RpcDataVector<GPair>();
			vip_exp_add_factor = 0;
			vip_money_add_factor = 0;
			server_exp_add_rate = 0;
			server_money_add_rate = 0;
			buffs = new RpcDataVector<Buff>();
			questiondance_result = new RpcDataVector<GPair>();
		}

		public override object Clone()
		{
			return new MusicEnd
			{
				scorelist = (RpcDataVector<PlayerDanceScore>)scorelist.Clone(),
				collectstarpairs = (RpcDataVector<GPair>)collectstarpairs.Clone(),
				vip_exp_add_factor = vip_exp_add_factor,
				vip_money_add_factor = vip_money_add_factor,
				server_exp_add_rate = server_exp_add_rate,
				server_money_add_rate = server_money_add_rate,
				buffs = (RpcDataVector<Buff>)buffs.Clone(),
				questiondance_result = (RpcDataVector<GPair>)questiondance_result.Clone(),
			};
		}

		/// <summary>
		/// This sequence is the wire layout, and any reordering must be mirrored in unmarshal;
		/// otherwise the floats would be read from vector bytes.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(scorelist);
			os.marshal(collectstarpairs);
			os.marshal(vip_exp_add_factor);
			os.marshal(vip_money_add_factor);
			os.marshal(server_exp_add_rate);
			os.marshal(server_money_add_rate);
			os.marshal(buffs);
			os.marshal(questiondance_result);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(scorelist);
			os.unmarshal(collectstarpairs);
			// Four float reads in a row, in the order vip exp, vip money, server exp, server
			// money, exactly as marshal writes them.
			vip_exp_add_factor = os.unmarshal_float();
			vip_money_add_factor = os.unmarshal_float();
			server_exp_add_rate = os.unmarshal_float();
			server_money_add_rate = os.unmarshal_float();
			os.unmarshal(buffs);
			os.unmarshal(questiondance_result);
			return os;
		}
	}
}
