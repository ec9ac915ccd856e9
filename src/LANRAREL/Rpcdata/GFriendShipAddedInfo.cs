/*
 * Holds five ints describing one friendship gain: the add_type code, the amount added, a timestamp
 * and two reserved slots. All five are marshaled and unmarshaled in declaration order, so each
 * slot has a fixed position that both ends depend on.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GFriendShipAddedInfo : MarshalData
    {
        public int
            add_type; //友好度增加的途径，1表示邮件

        public int
            friendship_added; //路过赠送的友好度

        public int
            timestamp; //时间戳

        public int
            reserved1; //保留字段

        /// <summary>
        /// Both reserved ints default to zero in the constructor, yet they are always written and
        /// read, so they count toward the record's layout.
        /// </summary>
        public int
            reserved2; //保留字段


        public GFriendShipAddedInfo()
        {
            add_type = 0;
            friendship_added = 0;
            timestamp = 0;
            reserved1 = 0;
            reserved2 = 0;
        }


        public override object Clone()
        {
            GFriendShipAddedInfo o = new GFriendShipAddedInfo();
            o.add_type = add_type;
            o.friendship_added = friendship_added;
            o.timestamp = timestamp;
            o.reserved1 = reserved1;
            o.reserved2 = reserved2;
            return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(add_type);
            os.marshal(friendship_added);
            os.marshal(timestamp);
            os.marshal(reserved1);
            os.marshal(reserved2);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Every read here is unmarshal_int, matching the int overloads used in marshal.
            add_type = os.unmarshal_int();
            friendship_added = os.unmarshal_int();
            timestamp = os.unmarshal_int();
            reserved1 = os.unmarshal_int();
            reserved2 = os.unmarshal_int();
            return os;
        }
    }
}
