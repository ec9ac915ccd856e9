 
/*
 * Describes a player entry with role id, gender, age, name, city, level, VIP level, marriage,
 * server id, online flag and two reserved ints. marshal and unmarshal handle the twelve fields in
 * that order with matching types. Clone copies the values and clones name and city.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class QualifiedPlayer : MarshalData 
	{
	    public long     roleid;
	    public byte     gender;
	    public byte     age;
	    public Octets   name;
	    public Octets   city;
	    /// <summary>
	    /// level is a short and vip_level a byte here, narrower than the int fields of the same
	    /// names in PlayerBasicInfo. Assigning from that type needs explicit casts, which can
	    /// truncate large values.
	    /// </summary>
	    public short    level;
	    public byte     vip_level;
	    public int      marriage;
	    public int      serverid;
	    public int      online;
	    /// <summary>
	    /// The reserved ints are written and read like any other field, so they keep their slots in
	    /// the layout.
	    /// </summary>
	    public int      reserved1;
	    public int      reserved2;

		public QualifiedPlayer() 
		{
		    roleid = 0;
		    gender = 0;
		    age = 0;
		    name = new Octets();
		    city = new Octets();
		    level = 0;
		    vip_level = 0;
		    marriage = 0;
		    serverid = 0;
		    online = 0;
		    reserved1 = 0;
		    reserved2 = 0;
		}

        public override object Clone()
        {
            return new QualifiedPlayer() 
            {
                roleid = roleid,
                gender = gender,
                age = age,
                name = (Octets)name.Clone(),
                city = (Octets)city.Clone(),
                level = level,
                vip_level = vip_level,
                marriage = marriage,
                serverid = serverid,
                online = online,
                reserved1 = reserved1,
                reserved2 = reserved2
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(roleid);
		    os.marshal(gender);
		    os.marshal(age);
		    os.marshal(name);
		    os.marshal(city);
		    os.marshal(level);
		    os.marshal(vip_level);
		    os.marshal(marriage);
		    os.marshal(serverid);
		    os.marshal(online);
		    os.marshal(reserved1);
		    os.marshal(reserved2);
            return os;
		}

		/// <summary>
		/// Reads go long, byte, byte, Octets, Octets, short, byte, then five ints. Here gender and
		/// age come before name, whereas in PlayerBasicInfo name directly follows the id.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
		    roleid = os.unmarshal_long();
		    gender = os.unmarshal_byte();
		    age = os.unmarshal_byte();
		    name = os.unmarshal_Octets();
		    city = os.unmarshal_Octets();
		    level = os.unmarshal_short();
		    vip_level = os.unmarshal_byte();
		    marriage = os.unmarshal_int();
		    serverid = os.unmarshal_int();
		    online = os.unmarshal_int();
		    reserved1 = os.unmarshal_int();
		    reserved2 = os.unmarshal_int();
            return os;
		}
	}
}
