/*
 * Represents one inventory slot: item id, position, stack count, a variable-length Octets data
 * blob, proctype flags and two date ints. Serialization is positional. marshal writes the seven
 * fields in declaration order, and unmarshal reads them back in the same sequence, with data
 * sitting between count and proctype.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GInventory : MarshalData
    {
        public int
            id; //背包物品id(通用物品id)

        public int
            pos; //物品在背包中的位置

        public int
            count; //物品当前叠加的数量

        public Octets
            data; //物品自描述数据，可变长度结构

        public int
            proctype; //物品的属性标志，比如是否可叠加,是否可使用,是否是地图专用，124位置表示等级禁限

        public int
            expire_date; //物品的过期时间

        public int
            create_date; //物品首次创建的时间（此物品预留字段标识）


        public GInventory()
        {
            id = 0;
            pos = 0;
            count = 0;
            data = new Octets();
            proctype = 0;
            expire_date = 0;
            create_date = 0;
        }
        
        
        public override object Clone()
        {
            GInventory o = new GInventory();
            o.id = id;
            o.pos = pos;
            o.count = count;
            // data goes through Octets.Clone; the other six fields are ints and are assigned
            // directly.
            o.data = (Octets)data.Clone();
            o.proctype = proctype;
            o.expire_date = expire_date;
            o.create_date = create_date;
        	return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(id);
            os.marshal(pos);
            os.marshal(count);
            // Because data has variable length, every field after it begins at a position that
            // depends on the blob's size. A reader cannot reach proctype without first decoding
            // data.
            os.marshal(data);
            os.marshal(proctype);
            os.marshal(expire_date);
            os.marshal(create_date);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            id = os.unmarshal_int();
            pos = os.unmarshal_int();
            count = os.unmarshal_int();
            data = os.unmarshal_Octets();
            proctype = os.unmarshal_int();
            expire_date = os.unmarshal_int();
            create_date = os.unmarshal_int();
            return os;
        }
    }
}
