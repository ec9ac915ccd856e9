/*
 * Loads the helper configuration: a hint string, a list of categories each created by type name
 * and loaded recursively, and the inherited name, in that stream order.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    public class GameHelperConfig : Config
    {
        public string cannot_execute_hint;
        public GameHelperCategory[] helpers;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.cannot_execute_hint = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.helpers = new GameHelperCategory[reader.ReadInt32()];
                for (int i = 0; i < this.helpers.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.helpers[i] = (GameHelperCategory) SerializeObjectFactory.Create(reader.ReadString());
                        // Loading a category consumes its whole nested element list before the
                        // loop moves on, so each slot's bytes lie contiguously in the stream.
                        this.helpers[i].Load(reader);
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
