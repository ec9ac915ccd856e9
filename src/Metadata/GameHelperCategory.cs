/*
 * Reads one named group of helper elements, each created by type name through
 * SerializeObjectFactory and then told to load its own fields from the same reader.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    public class GameHelperCategory : SerializableMetadata
    {
        public string name;
        public GameHelperElement[] elements;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.elements = new GameHelperElement[reader.ReadInt32()];
                for (int i = 0; i < this.elements.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        // The string read here names the concrete type to create; the cast throws
                        // InvalidCastException if the created object is some other type, and a
                        // false element flag leaves that slot null.
                        this.elements[i] = (GameHelperElement) SerializeObjectFactory.Create(reader.ReadString());
                        this.elements[i].Load(reader);
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
        }
    }
}
