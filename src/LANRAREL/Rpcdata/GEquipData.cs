using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// One equipment slot: the item id, then its self-describing data, laid out as a cosmetics
	/// slot.
	/// </summary>
	public class GEquipData : GCosmeticsData
	{
		public override Object Clone()
		{
			GEquipData o = new GEquipData();
			o.id = id;
			o.data = (Octets)data.Clone();
			return o;
		}
	}
}
