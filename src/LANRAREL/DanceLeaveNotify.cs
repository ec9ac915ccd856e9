using System;
using LANRAREL.Common;

namespace LANRAREL
{
    // Automatically generated.  DO NOT EDIT!
    public class  DanceLeaveNotify : Command
    {
        public  const int    COMMAND_TYPE       = 1078;

		public long roleid;
		public int errcode;
		public DanceLeaveNotify() : base(1078) { roleid = 0L;
		errcode = 0; }

        public override Object Clone()
        {
            return new DanceLeaveNotify(){roleid = roleid, errcode = errcode};
        }

        public override OctetsStream marshal(OctetsStream _os_)
        {	
		_os_.marshal(roleid);
		_os_.marshal(errcode);
		return _os_;
        }
        public override OctetsStream unmarshal(OctetsStream _os_)
        {	
		roleid = _os_.unmarshal_long();
		errcode = _os_.unmarshal_int();
		return _os_;
        }
    }
}
