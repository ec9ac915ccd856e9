/*
 * Stores one texture colour entry as an int value, an unsigned color and a float brightness. It
 * serializes them in that order through matching int, uint and float overloads.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GTextureData : MarshalData
    {
        public int value; //颜色id，用来在调色板中用来查询",对应SpringCourtinteract.xls
        
        public uint color; //资源基础颜色，除去光线明暗信息应有的颜色，相当于这个颜色只是资源对明暗无反应的颜色array[4];        
        
        public float brightness; //灰度补值，灰度在前端shader中进行处理，伸是一个0-1的float值


        public GTextureData()
        {
            value = 0;
            color = 0;
            brightness = 0f;
        }


        public override object Clone()
        {
            GTextureData o = new GTextureData();
            o.value = value;
            o.color = color;
            o.brightness = brightness;
            return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(value);
            os.marshal(color);
            os.marshal(brightness);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            value = os.unmarshal_int();
            // color is read with unmarshal_uint, which keeps its full unsigned 32-bit range.
            // brightness follows as a float, matching marshal.
            color = os.unmarshal_uint();
            brightness = os.unmarshal_float();
            return os;
        }
    }
}
