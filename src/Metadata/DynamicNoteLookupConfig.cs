/*
 * Loads a list of entries, each mapping a game mode number to a dynamic note template id, and then
 * the inherited name, from a binary stream.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata {
  [Serializable]
  class DynamicNoteLookupConfig : Config {
    public DynamicNoteLookupConfig.NoteTemplateEntry[] items = null;

    [Serializable]
    public class NoteTemplateEntry : SerializableMetadata {
      public int game_mode;
      public int id_dynamic_note_template;

      /// <summary>
      /// Both values are bare Int32s with no presence flag, so each entry's own fields take exactly
      /// eight bytes after its flag and type name.
      /// </summary>
      protected override void _Load(BinaryReader reader) {
        // write game_mode
        this.game_mode = reader.ReadInt32();
        // write id_dynamic_note_template
        this.id_dynamic_note_template = reader.ReadInt32();
      }
    }
    protected override void _Load(BinaryReader reader) {
      // write items
      if (reader.ReadBoolean()) {
        int itemscount = reader.ReadInt32();
        this.items = new DynamicNoteLookupConfig.NoteTemplateEntry[itemscount];
        for (int items_i = 0; items_i < itemscount; items_i++) {
          // A false flag leaves a null entry, and code reading items needs to tolerate it.
          if (reader.ReadBoolean()) {
            this.items[items_i] = (DynamicNoteLookupConfig.NoteTemplateEntry)SerializeObjectFactory.Create(reader.ReadString());
            this.items[items_i].Load(reader);
          }
          else this.items[items_i] = null;
        }
      }
      // write name
      if (reader.ReadBoolean()) {
        this.name = reader.ReadString();
      }
    }
  }
}
