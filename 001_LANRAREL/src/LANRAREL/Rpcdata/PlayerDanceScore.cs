 
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// End-of-song result; the three byte fields are unsigned, so rank and evaluatelevel range over
	/// 0 to 255.
	/// </summary>
	public class PlayerDanceScore : MarshalData 
	{
	    public long     roleid;
	    public byte     result;
	    public byte     rank;
	    public byte     evaluatelevel;
	    public float    score;
	    public float    exp;
	    public float    coin;
	    public float    combo;
	    public float    accuracy;
	    public Octets   city;
	    public short    perfect_number;
	    public short    cool_number;
	    public short    good_number;
	    public short    bad_number;
	    public short    miss_number;
        /// <summary>
        /// Arena fields are appended after the hit counts; older peers that stop at miss_number
        /// would not read them.
        /// </summary>
        public float    arena_score;
        public int	    arena_acp_addition;
	    public int	    arena_buff_addition;
		
		public PlayerDanceScore() 
		{
		    roleid = (long)0;
		    result = (byte)0;
		    rank = (byte)0;
		    evaluatelevel = (byte)0;
		    score = (float)0;
		    exp = (float)0;
		    coin = (float)0;
		    combo = (float)0;
		    accuracy = (float)0;
		    city = new Octets();
		    perfect_number = (short)0;
		    cool_number = (short)0;
		    good_number = (short)0;
		    bad_number = (short)0;
		    miss_number = (short)0;
		    arena_score = (float)0.0;
		    arena_acp_addition = (int)0;
		    arena_buff_addition = (int)0;
		}

        public override object Clone()
        {
            return new PlayerDanceScore()
            {
                roleid = roleid,
                result = result,
                rank = rank,
                evaluatelevel = evaluatelevel,
                score = score,
                exp = exp,
                coin = coin,
                combo = combo,
                accuracy = accuracy,
                city = (Octets)city.Clone(),
                perfect_number = perfect_number,
                cool_number = cool_number,
                good_number = good_number,
                bad_number = bad_number,
                miss_number = miss_number,
                arena_score = arena_score,
                arena_acp_addition = arena_acp_addition,
                arena_buff_addition = arena_buff_addition
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    // Order is long, three bytes, five floats, city, five shorts, one float, two ints;
		    // every width matters for alignment.
		    os.marshal(roleid);
		    os.marshal(result);
		    os.marshal(rank);
		    os.marshal(evaluatelevel);
		    os.marshal(score);
		    os.marshal(exp);
		    os.marshal(coin);
		    os.marshal(combo);
		    os.marshal(accuracy);
		    // city is length-prefixed, so the counts after it are located only once its length is
		    // read.
		    os.marshal(city);
		    // Hit counts are 16-bit shorts, capped at 32767 each.
		    os.marshal(perfect_number);
		    os.marshal(cool_number);
		    os.marshal(good_number);
		    os.marshal(bad_number);
		    os.marshal(miss_number);
		    os.marshal(arena_score);
		    os.marshal(arena_acp_addition);
		    os.marshal(arena_buff_addition);
		    return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
		    // Reads mirror marshal field for field.
		    roleid = (long)os.unmarshal_long();
		    result = (byte)os.unmarshal_byte();
		    rank = (byte)os.unmarshal_byte();
		    evaluatelevel = (byte)os.unmarshal_byte();
		    score = (float)os.unmarshal_float();
		    exp = (float)os.unmarshal_float();
		    coin = (float)os.unmarshal_float();
		    combo = (float)os.unmarshal_float();
		    accuracy = (float)os.unmarshal_float();
		    city = os.unmarshal_Octets();
		    perfect_number = (short)os.unmarshal_short();
		    cool_number = (short)os.unmarshal_short();
		    good_number = (short)os.unmarshal_short();
		    bad_number = (short)os.unmarshal_short();
		    miss_number = (short)os.unmarshal_short();
		    // Arena values are read last, matching their position in marshal.
		    arena_score = (float)os.unmarshal_float();
		    arena_acp_addition = (int)os.unmarshal_int();
		    arena_buff_addition = (int)os.unmarshal_int();
		    return os;
		}
	}
}
