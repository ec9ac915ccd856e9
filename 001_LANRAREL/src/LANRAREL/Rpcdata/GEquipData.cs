using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// One equipment slot: the item id, then its self-describing data.
	/// </summary>
	public class GEquipData : MarshalData
	{
		public int id;
		public Octets data;

		public GEquipData()
		{
			id = 0;
			data = new Octets();
		}

		public override Object Clone()
		{
			GEquipData o = new GEquipData();
			o.id = id;
			o.data = (Octets)data.Clone();
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(id);
			os.marshal(data);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			id = os.unmarshal_int();
			data = os.unmarshal_Octets();
			return os;
		}
	}
}
