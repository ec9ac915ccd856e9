/*
 * Holds a room action between two roles (inviter_id, invitee_id) with an action id and type.
 * marshal and unmarshal move the four fields through an OctetsStream in the same fixed order.
 * Clone copies them one by one, since all four are value types.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class RoomActionInfo : MarshalData
	{
		public long inviter_id;
		public long invitee_id;
		public int actionid;
		public sbyte actiontype;

		public RoomActionInfo()
		{
			inviter_id = 0;
			invitee_id = 0;
			actionid = 0;
			actiontype = 0;
		}

		public override Object Clone()
		{
			RoomActionInfo o = new RoomActionInfo();
			o.inviter_id = inviter_id;
			o.invitee_id = invitee_id;
			o.actionid = actionid;
			o.actiontype = actiontype;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(inviter_id);
			os.marshal(invitee_id);
			os.marshal(actionid);
			os.marshal(actiontype);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			inviter_id = os.unmarshal_long();
			invitee_id = os.unmarshal_long();
			actionid = os.unmarshal_int();
			// actiontype is sbyte, so it holds -128..127; marshal picks the sbyte overload, so
			// this read must stay unmarshal_sbyte to match its width.
			actiontype = os.unmarshal_sbyte();
			return os;
		}
	}
}
