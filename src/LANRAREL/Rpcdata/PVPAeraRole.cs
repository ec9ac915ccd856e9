 
/*
 * Holds per-area PVP totals for a role as five ints: area id, goal, quinella, victory_num and
 * loss_num. marshal and unmarshal walk the fields in one fixed order, and Clone copies them into a
 * new object. Since every field is an int, inserting or moving a field on one side only would
 * silently misalign the rest.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class PVPAeraRole : MarshalData 
	{
	    public int      aeraid;
	    public int      goal;
	    public int      quinella;
	    public int      victory_num;
	    public int      loss_num;
		
		public PVPAeraRole() 
		{
		    aeraid = 0;
		    goal = 0;
		    quinella = 0;
		    victory_num = 0;
		    loss_num = 0;
		}

        public override object Clone()
        {
            return new PVPAeraRole()
            {
                aeraid = aeraid,
                goal = goal,
                quinella = quinella,
                victory_num = victory_num,
                loss_num = loss_num
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(aeraid);
		    os.marshal(goal);
		    os.marshal(quinella);
		    os.marshal(victory_num);
		    os.marshal(loss_num);
		    return os;
		}

		/// <summary>
		/// Each read consumes the int that marshal wrote at the same position.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
		    aeraid = os.unmarshal_int();
		    goal = os.unmarshal_int();
		    quinella = os.unmarshal_int();
		    victory_num = os.unmarshal_int();
		    loss_num = os.unmarshal_int();
		    return os;
		}
	}
}
