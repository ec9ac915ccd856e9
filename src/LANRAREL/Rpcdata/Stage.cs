/*
 * Records one stage result, with stage id, score, grade and three reserved ints. The six fields
 * move through OctetsStream in the same order both ways, and Clone is a plain value copy.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class Stage : MarshalData
	{
		/// <summary>
		/// stageid is ushort (0..65535) and grade is sbyte (-128..127); the matching
		/// unmarshal_ushort and unmarshal_sbyte calls must keep those widths.
		/// </summary>
		public ushort stageid;
		public int score;
		public sbyte grade;
		public int reserved_used1;
		public int reserved_used2;
		public int reserved_used3;

		public Stage()
		{
			stageid = 0;
			score = 0;
			grade = 0;
			reserved_used1 = 0;
			reserved_used2 = 0;
			reserved_used3 = 0;
		}

		public override Object Clone()
		{
			Stage o = new Stage();
			o.stageid = stageid;
			o.score = score;
			o.grade = grade;
			o.reserved_used1 = reserved_used1;
			o.reserved_used2 = reserved_used2;
			o.reserved_used3 = reserved_used3;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(stageid);
			os.marshal(score);
			os.marshal(grade);
			// The three reserved ints are part of the layout; removing one on either side would
			// shift every field after it.
			os.marshal(reserved_used1);
			os.marshal(reserved_used2);
			os.marshal(reserved_used3);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			stageid = os.unmarshal_ushort();
			score = os.unmarshal_int();
			grade = os.unmarshal_sbyte();
			reserved_used1 = os.unmarshal_int();
			reserved_used2 = os.unmarshal_int();
			reserved_used3 = os.unmarshal_int();
			return os;
		}
	}
}
