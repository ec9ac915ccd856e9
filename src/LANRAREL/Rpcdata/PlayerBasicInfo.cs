 
/*
 * Carries a player's public profile and moves it across an OctetsStream: identity, name, gender,
 * level, hide_mask, city, age, constellation, signature, fan count, VIP level, server and blood
 * type. marshal writes the thirteen fields in declaration order, and unmarshal reads them with the
 * matching typed reader in that same order. Clone clones the three Octets fields (name, city,
 * signature) and copies the rest by value.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class PlayerBasicInfo : MarshalData 
	{
	    public long     id;
	    public Octets   name;
	    public byte     gender;
	    public int      level;
	    /// <summary>
	    /// Signed byte sent as-is; this type does not interpret its bits.
	    /// </summary>
	    public sbyte    hide_mask;
	    public Octets   city;
	    /// <summary>
	    /// Unsigned byte, so age ranges from 0 to 255 on both sides.
	    /// </summary>
	    public byte     age;
	    public sbyte    constellation;
	    public Octets   signature;
	    public int      fans_count;
	    public int      vip_level;
	    public int      server_id;
	    public sbyte    blood_type;

		public PlayerBasicInfo() 
		{
		    id = 0;
		    name = new Octets();
		    gender = 0;
		    level = 0;
		    hide_mask = 0;
		    city = new Octets();
		    age = 0;
		    constellation = 0;
		    signature = new Octets();
		    fans_count = 0;
		    vip_level = 0;
		    server_id = 0;
		    blood_type = 0;
		}

        public override object Clone()
        {
            return new PlayerBasicInfo() 
            {
                id = id,
                name = (Octets)name.Clone(),
                gender = gender,
                level = level,
                hide_mask = hide_mask,
                city = (Octets)city.Clone(),
                age = age,
                constellation = constellation,
                signature = (Octets)signature.Clone(),
                fans_count = fans_count,
                vip_level = vip_level,
                server_id = server_id,
                blood_type = blood_type
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(id);
		    os.marshal(name);
		    os.marshal(gender);
		    os.marshal(level);
		    os.marshal(hide_mask);
		    os.marshal(city);
		    os.marshal(age);
		    os.marshal(constellation);
		    os.marshal(signature);
		    os.marshal(fans_count);
		    os.marshal(vip_level);
		    os.marshal(server_id);
		    os.marshal(blood_type);
            return os;
		}

		/// <summary>
		/// The three Octets fields are replaced by the objects unmarshal_Octets returns. The mix of
		/// byte, sbyte and int readers must stay aligned, field by field, with the overloads
		/// marshal picks from each field's declared type.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
		    id = os.unmarshal_long();
		    name = os.unmarshal_Octets();
		    gender = os.unmarshal_byte();
		    level = os.unmarshal_int();
		    hide_mask = os.unmarshal_sbyte();
		    city = os.unmarshal_Octets();
		    age = os.unmarshal_byte();
		    constellation = os.unmarshal_sbyte();
		    signature = os.unmarshal_Octets();
		    fans_count = os.unmarshal_int();
		    vip_level = os.unmarshal_int();
		    server_id = os.unmarshal_int();
		    blood_type = os.unmarshal_sbyte();
            return os;
		}
	}
}
