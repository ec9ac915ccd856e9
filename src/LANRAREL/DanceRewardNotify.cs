using System;
using LANRAREL.Common;

namespace LANRAREL
{
    // Automatically generated.  DO NOT EDIT!
    public class  DanceRewardNotify : Command
    {
        public  const int    COMMAND_TYPE       = 2900;
        public int retcode;
	public int item;

        public DanceRewardNotify() : base(2900) {
            	retcode = 0;
		item = 0;
	}

        public override Object Clone()
        {
            return new DanceRewardNotify(){retcode = retcode, item = item};
        }

        public override OctetsStream marshal(OctetsStream _os_)
        {
            _os_.marshal(retcode);
            _os_.marshal(item);
            return _os_;
        }
        public override OctetsStream unmarshal(OctetsStream _os_)
        {
            retcode = _os_.unmarshal_int();
            item = _os_.unmarshal_int();
            return _os_;
        }
    }
}
