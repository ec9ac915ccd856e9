using System;
using LANRAREL.Common;

namespace LANRAREL
{
    // Automatically generated.  DO NOT EDIT!
    public class  ConsumeObtainTwoGet : Command
    {
        public  const int    COMMAND_TYPE       = 2834;

        public ConsumeObtainTwoGet() : base(2834) { }

        public override Object Clone()
        {
            ConsumeObtainTwoGet _ConsumeObtainTwoGet_ = new ConsumeObtainTwoGet();
            return _ConsumeObtainTwoGet_;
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
