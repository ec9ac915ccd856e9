using System;
using LANRAREL.Common;

namespace LANRAREL
{
    // Automatically generated.  DO NOT EDIT!
    public class  ConsumeObtainThreeGet : Command
    {
        public  const int    COMMAND_TYPE       = 2836;

        public ConsumeObtainThreeGet() : base(2836) { }

        public override Object Clone()
        {
            ConsumeObtainThreeGet _ConsumeObtainThreeGet_ = new ConsumeObtainThreeGet();
            return _ConsumeObtainThreeGet_;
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
