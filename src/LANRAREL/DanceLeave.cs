using System;
using LANRAREL.Common;

namespace LANRAREL
{
    // Automatically generated.  DO NOT EDIT!
    public class  DanceLeave : Command
    {
        public  const int    COMMAND_TYPE       = 1076;

        public DanceLeave() : base(1076) { }

        public override Object Clone()
        {
            DanceLeave _DanceLeave_ = new DanceLeave();
            return _DanceLeave_;
        }

        public override OctetsStream marshal(OctetsStream _os_)
        {
            return _os_;
        }
        public override OctetsStream unmarshal(OctetsStream _os_)
        {
            return _os_;
        }
    }
}
