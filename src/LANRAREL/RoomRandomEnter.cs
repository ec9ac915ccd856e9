/*
 * Sends an int hallid, then two groups each made of a ruletype byte, a category byte and a
 * subcategory int, under command type 1200. Group one is written and read wholly before group two.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomRandomEnter : LANRAREL.Command {
	public const int COMMAND_TYPE = 1200;
	public int hallid;
	/// <summary>
	/// Unsigned bytes holding 0 to 255, unlike the sbyte fields in the RoomAction commands.
	/// </summary>
	public byte ruletype1;
	public byte category1;
	public int subcategory1;
	public byte ruletype2;
	public byte category2;
	public int subcategory2;
	public RoomRandomEnter():base(1200) {
 		hallid = 0;
 		ruletype1 = 0;
 		category1 = 0;
 		subcategory1 = 0;
 		ruletype2 = 0;
 		category2 = 0;
 		subcategory2 = 0;
	}

	public override object Clone() {
		return new RoomRandomEnter(){hallid = hallid, ruletype1 = ruletype1, category1 = category1, subcategory1 = subcategory1, ruletype2 = ruletype2, category2 = category2, subcategory2 = subcategory2};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(hallid);
		os.marshal(ruletype1);
		os.marshal(category1);
		os.marshal(subcategory1);
		os.marshal(ruletype2);
		os.marshal(category2);
		os.marshal(subcategory2);
		return os;
	}

	/// <summary>
	/// The two groups share the same types, so reading them in swapped order would silently
	/// exchange them: a ruletype1 of 3 and a ruletype2 of 5 would arrive as 5 and 3.
	/// </summary>
	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		hallid = os.unmarshal_int();
		ruletype1 = os.unmarshal_byte();
		category1 = os.unmarshal_byte();
		subcategory1 = os.unmarshal_int();
		ruletype2 = os.unmarshal_byte();
		category2 = os.unmarshal_byte();
		subcategory2 = os.unmarshal_int();
		return os;
	}
}
}
