/*
 * Describes one friend entry: id, online flag, name, gender, level, friendship value, a nested
 * vector of GFriendShipAddedInfo records, vip_level and a reserved int. marshal writes the nine
 * fields in declaration order. The nested vector is serialized inline between friendship and
 * vip_level, so its element layout becomes part of this record's layout. Clone copies scalars
 * directly and passes name and the vector through their own Clone methods.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GFriendInfo : MarshalData
    {
        public long
            rid; //好友的用户 id

        /// <summary>
        /// online is declared as an unsigned byte, so it is written with the byte overload and read
        /// with unmarshal_byte; gender below uses the signed pair instead.
        /// </summary>
        public byte
            online; //好友是否在线，1表示在线

        public Octets
            name; //好友的名字

        public sbyte
            gender; //好友的性别

        public short
            level; //角色等级

        public int
            friendship; //友好度

        public RpcDataVector<GFriendShipAddedInfo>
            friendship_added_infos; //这位好友的友好度，送出的东西信息

        public int
            vip_level; //vip等级

        /// <summary>
        /// reserved2 is still written and read on every transfer, so it counts toward the record's
        /// wire length even though nothing here uses its value.
        /// </summary>
        public int
            reserved2; //保留字段


        public GFriendInfo()
        {
            rid = 0;
            online = 0;
            name = new Octets();
            gender = 0;
            level = 0;
            friendship = 0;
            friendship_added_infos = new RpcDataVector<GFriendShipAddedInfo>();
            vip_level = 0;
            reserved2 = 0;
        }


        public override object Clone()
        {
            GFriendInfo o = new GFriendInfo();
            o.rid = rid;
            o.online = online;
            o.name = (Octets)name.Clone();
            o.gender = gender;
            o.level = level;
            o.friendship = friendship;
            o.friendship_added_infos = (RpcDataVector<GFriendShipAddedInfo>)friendship_added_infos.Clone();
            o.vip_level = vip_level;
            o.reserved2 = reserved2;
            return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(rid);
            os.marshal(online);
            os.marshal(name);
            os.marshal(gender);
            os.marshal(level);
            os.marshal(friendship);
            os.marshal(friendship_added_infos);
            os.marshal(vip_level);
            os.marshal(reserved2);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            rid = os.unmarshal_long();
            online = os.unmarshal_byte();
            name = os.unmarshal_Octets();
            gender = os.unmarshal_sbyte();
            level = os.unmarshal_short();
            friendship = os.unmarshal_int();
            os.unmarshal(friendship_added_infos);
            vip_level = os.unmarshal_int();
            reserved2 = os.unmarshal_int();
            return os;
        }
    }
}
