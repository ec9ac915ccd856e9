/*
 * Groups a vector of GFlowerReceivedInfo entries with an int total. The vector's length and
 * flower_received_total_num are separate values, and nothing in this class keeps them in step.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GFlowerReceivedInfos : MarshalData
    {
        public RpcDataVector<GFlowerReceivedInfo>
            flower_received_info_vec; //这是一个数组，只保存最近的送花的若干个玩家，不再是一个简单的数字。不同等级可以保存人数不同。
        public int flower_received_total_num; //收到的鲜花总数
        

        public GFlowerReceivedInfos()
        {
            flower_received_info_vec = new RpcDataVector<GFlowerReceivedInfo>();
            flower_received_total_num = 0;
        }


        public override object Clone()
        {
            GFlowerReceivedInfos o = new GFlowerReceivedInfos();
            o.flower_received_info_vec = (RpcDataVector<GFlowerReceivedInfo>)flower_received_info_vec.Clone();
            o.flower_received_total_num = flower_received_total_num;
            return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            // The vector is written before the total, so a reader must decode all of its entries
            // before it reaches flower_received_total_num.
            os.marshal(flower_received_info_vec);
            os.marshal(flower_received_total_num);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Unlike the int, the vector is filled in place through os.unmarshal rather than
            // replaced by a returned value.
            os.unmarshal(flower_received_info_vec);
            flower_received_total_num = os.unmarshal_int();
            return os;
        }
    }
}
