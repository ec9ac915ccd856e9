using System;
using LANRAREL.Common;

namespace LANRAREL
{
    // Automatically generated.  DO NOT EDIT!
    public class  DanceAct : Command
    {
        public  const int    COMMAND_TYPE       = 1073;

		public long roleid;
		public int tableid;
		public int actid;

        public DanceAct() : base(1073) { roleid = 0L;
		tableid = 0;
		actid = 0; }

        public override Object Clone()
        {
            return new DanceAct(){roleid = roleid, tableid = tableid, actid = actid};
        }

        public override OctetsStream marshal(OctetsStream _os_)
        {	
		_os_.marshal(roleid);
		_os_.marshal(tableid);
		_os_.marshal(actid);
		return _os_;
        }
        public override OctetsStream unmarshal(OctetsStream _os_)
        {	
		roleid = _os_.unmarshal_long();
		tableid = _os_.unmarshal_int();
		actid = _os_.unmarshal_int();
		return _os_;
        }
    }
}
