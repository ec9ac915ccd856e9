/*
 * Holds the default whole-body and face equipment ids for boys and girls at the cradle stage.
 * _Load reads them as four bare Int32 values, 16 fixed bytes, followed by a flagged name.
 */
using System;
using System.IO;

namespace Metadata
{
    [Serializable]
    public class BabyCradleDefaultEquipConfig : Config
    {
        public int id_allbody_boy;

        public int id_face_boy;

        public int id_allbody_girl;

        public int id_face_girl;

        protected override void _Load(BinaryReader reader)
        {
            this.id_allbody_boy = reader.ReadInt32();
            this.id_allbody_girl = reader.ReadInt32();
            this.id_face_boy = reader.ReadInt32();
            this.id_face_girl = reader.ReadInt32();
            // 配置变量 : name
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
        }
    }
}
