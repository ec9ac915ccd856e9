using System;
using LANRAREL.Common;

namespace LANRAREL
{
    // Automatically generated.  DO NOT EDIT!
    public class  DanceEnterNotify : Command
    {
        public  const int    COMMAND_TYPE       = 1057;

		public long roleid;

        public DanceEnterNotify() : base(1057) { roleid = 0L; }

        public override Object Clone()
        {
            return new DanceEnterNotify(){roleid = roleid};
        }

        public override OctetsStream marshal(OctetsStream _os_)
        {	
		_os_.marshal(roleid);
		return _os_;
        }
        public override OctetsStream unmarshal(OctetsStream _os_)
        {	
		roleid = _os_.unmarshal_long();
		return _os_;
        }
    }
}
