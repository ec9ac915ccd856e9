 
/*
 * Reports one player's result from a dance round: placement bytes, float totals for score, exp,
 * coin, combo and accuracy, the city, five short hit counters from perfect to miss, and three
 * arena figures. marshal writes the eighteen fields in declaration order, and unmarshal reads them
 * back with the same types in the same order. Clone copies every value and clones city.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class PlayerDanceScore : MarshalData 
	{
	    public long     roleid;
	    /// <summary>
	    /// result, rank and evaluatelevel are three unsigned bytes, written and read back in that
	    /// order.
	    /// </summary>
	    public byte     result;
	    public byte     rank;
	    public byte     evaluatelevel;
	    public float    score;
	    public float    exp;
	    public float    coin;
	    public float    combo;
	    public float    accuracy;
	    public Octets   city;
	    /// <summary>
	    /// The hit counters are shorts, so each holds -32768 to 32767. They are not summed or
	    /// checked against each other here.
	    /// </summary>
	    public short    perfect_number;
	    public short    cool_number;
	    public short    good_number;
	    public short    bad_number;
	    public short    miss_number;
        /// <summary>
        /// The arena fields come last in both marshal and unmarshal, after miss_number.
        /// </summary>
        public float    arena_score;
        public int	    arena_acp_addition;
	    public int	    arena_buff_addition;
		
		public PlayerDanceScore() 
		{
		    roleid = 0;
		    result = 0;
		    rank = 0;
		    evaluatelevel = 0;
		    score = 0;
		    exp = 0;
		    coin = 0;
		    combo = 0;
		    accuracy = 0;
		    city = new Octets();
		    perfect_number = 0;
		    cool_number = 0;
		    good_number = 0;
		    bad_number = 0;
		    miss_number = 0;
		    // (float)0.0 gives the same zero as the plain 0 assigned to the other floats.
		    arena_score = (float)0.0;
		    arena_acp_addition = 0;
		    arena_buff_addition = 0;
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
		    os.marshal(roleid);
		    os.marshal(result);
		    os.marshal(rank);
		    os.marshal(evaluatelevel);
		    os.marshal(score);
		    os.marshal(exp);
		    os.marshal(coin);
		    os.marshal(combo);
		    os.marshal(accuracy);
		    os.marshal(city);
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

		/// <summary>
		/// Reads go long, three bytes, five floats, Octets, five shorts, float, two ints; this
		/// sequence must match marshal exactly.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
		    roleid = os.unmarshal_long();
		    result = os.unmarshal_byte();
		    rank = os.unmarshal_byte();
		    evaluatelevel = os.unmarshal_byte();
		    score = os.unmarshal_float();
		    exp = os.unmarshal_float();
		    coin = os.unmarshal_float();
		    combo = os.unmarshal_float();
		    accuracy = os.unmarshal_float();
		    city = os.unmarshal_Octets();
		    perfect_number = os.unmarshal_short();
		    cool_number = os.unmarshal_short();
		    good_number = os.unmarshal_short();
		    bad_number = os.unmarshal_short();
		    miss_number = os.unmarshal_short();
		    arena_score = os.unmarshal_float();
		    arena_acp_addition = os.unmarshal_int();
		    arena_buff_addition = os.unmarshal_int();
		    return os;
		}
	}
}
