/*
 * Loads a named list of EquipmentCameraParam entries, reading name first and then the settings
 * array, each behind a presence flag.
 */
using System;

namespace Metadata
{
    [Serializable]
    internal class EquipmentCameraSetting : Config
    {
        public EquipmentCameraParam[] settings;

        public EquipmentCameraSetting()
        {
        }

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.settings = new EquipmentCameraParam[reader.ReadInt32()];
                for (int i = 0; i < this.settings.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        // Each present element names a type that SerializeObjectFactory.Create
                        // instantiates; the result is cast to EquipmentCameraParam, so any other
                        // type throws InvalidCastException. That element's Load then consumes its
                        // fields from the same reader.
                        this.settings[i] = (EquipmentCameraParam)SerializeObjectFactory.Create(reader.ReadString());
                        this.settings[i].Load(reader);
                    }
                }
            }
        }
    }
}
