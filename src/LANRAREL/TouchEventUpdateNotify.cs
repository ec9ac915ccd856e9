/*
 * Command 2058 carries four ints: id, count, point and point_total. They are written and read in
 * exactly that order. Because all four share a type, swapping two lines on one side would still
 * parse but would quietly mix up the values.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class TouchEventUpdateNotify : Command
	{
		public const int COMMAND_TYPE = 2058;
		
		public int id;
		public int count;
		public int point;
		public int point_total;
		
		public TouchEventUpdateNotify() : base(COMMAND_TYPE) 
		{
			id = 0;
			count = 0;
			point = 0;
			point_total = 0;
		}
		
		public override object Clone()
		{
			TouchEventUpdateNotify o = new TouchEventUpdateNotify();
			o.id = id;
			o.count = count;
			o.point = point;
			o.point_total = point_total;
			
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(id);
			os.marshal(count);
			os.marshal(point);
			os.marshal(point_total);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			id = os.unmarshal_int();
			count = os.unmarshal_int();
			point = os.unmarshal_int();
			point_total = os.unmarshal_int();
			
			return os;
		}
	}
}
