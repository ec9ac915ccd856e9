using System;
using LANRAREL.Common;

namespace LANRAREL
{
    // Automatically generated.  DO NOT EDIT!
    public class  DanceLeave_Re : Command
    {
        public  const int    COMMAND_TYPE       = 1077;
        public int retcode;

        public DanceLeave_Re() : base(1077) {
            	retcode = 0;
	}

        public override Object Clone()
        {
            return new DanceLeave_Re(){retcode = retcode};
        }

        public override OctetsStream marshal(OctetsStream _os_)
        {
            _os_.marshal(retcode);
            return _os_;
        }
        public override OctetsStream unmarshal(OctetsStream _os_)
        {
            retcode = _os_.unmarshal_int();
            return _os_;
        }
    }
}
