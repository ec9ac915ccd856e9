/*
 * Holds one threshold step of an accumulated-value activity: an optional array of award configs,
 * each created from its type name and loaded from the same reader, followed by value_need.
 */
using System;
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class AccumulateValueActivityStage : SerializableMetadata
    {
        public int value_need;
        public ActivityAwardConfig[] awards;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                awards = new ActivityAwardConfig[reader.ReadInt32()];
                for (int i = 0; i < awards.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        // Each present element's concrete type name comes before its data, and the
                        // cast throws InvalidCastException if the created object is not an
                        // ActivityAwardConfig.
                        awards[i] = (ActivityAwardConfig)SerializeObjectFactory.Create(reader.ReadString());
                        awards[i].Load(reader);
                    }
                }
            }
            value_need = reader.ReadInt32();
        }
    }
}
