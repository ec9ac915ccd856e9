/*
 * Loads eight named lists of download entries from a binary stream; each entry pairs a file name
 * with an ItemType. All eight lists share one layout: a presence flag, an Int32 count, then, for
 * each element, a presence flag, a type name passed to SerializeObjectFactory and the element's
 * own fields read through Load. The lists are read in alphabetical order of their field names and
 * are followed by the inherited name, so the stream order differs from the declaration order.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata {
  [Serializable]
  public class DownloadListConfig : Config {
    /// <summary>
    /// Each array stays null when its presence flag is false, and it can hold null entries when an
    /// element's flag is false. Code that iterates these arrays has to allow for both.
    /// </summary>
    public DownloadListConfig.DownloadItem[] items_tutorial = null;
    public DownloadListConfig.DownloadItem[] items_nontutorial_required = null;
    public DownloadListConfig.DownloadItem[] items_game_required = null;
    public DownloadListConfig.DownloadItem[] items_others = null;
    public DownloadListConfig.DownloadItem[] items_normal_game_required = null;
    public DownloadListConfig.DownloadItem[] items_free_game_required = null;
    public DownloadListConfig.DownloadItem[] items_login_required = null;
    public DownloadListConfig.DownloadItem[] items_rolecreateui_required = null;

    [Serializable]
    public class DownloadItem : SerializableMetadata {
      public string fname;
      /// <summary>
      /// This is stored in the stream as the enum member's name, not as its numeric value.
      /// </summary>
      public DownloadListConfig.ItemType type;

      /// <summary>
      /// fname is optional behind a flag, but the type string has no flag. Enum.Parse throws
      /// ArgumentException if that string names no ItemType member, and it is case-sensitive, so
      /// "font" fails where "Font" succeeds.
      /// </summary>
      protected override void _Load(BinaryReader reader) {
        // write fname
        if (reader.ReadBoolean()) {
          this.fname = reader.ReadString();
        }
        // write type
        this.type = (DownloadListConfig.ItemType)Enum.Parse(typeof(DownloadListConfig.ItemType), reader.ReadString());
      }
    }

    /// <summary>
    /// The members have explicit values 0 to 5. Because Enum.Parse also accepts a numeric string, a
    /// stored "2" loads as ZipNotes, just as "ZipNotes" does.
    /// </summary>
    public enum ItemType : int {
      Cache = 0,
      CacheAssetBundle = 1,
      ZipNotes = 2,
      ZipProjects = 3,
      CameraAnimation = 4,
      Font = 5,
    }
    /// <summary>
    /// The eight blocks below differ only in their target array. Their stream order is free_game,
    /// game, login, nontutorial, normal_game, others, rolecreateui, tutorial, and it must match the
    /// writer exactly.
    /// </summary>
    protected override void _Load(BinaryReader reader) {
      // write items_free_game_required
      if (reader.ReadBoolean()) {
        // A count of 0 gives an empty array, which is distinct from the null left by a false flag.
        // A negative count throws during allocation.
        int items_free_game_requiredcount = reader.ReadInt32();
        this.items_free_game_required = new DownloadListConfig.DownloadItem[items_free_game_requiredcount];
        for (int items_free_game_required_i = 0; items_free_game_required_i < items_free_game_requiredcount; items_free_game_required_i++) {
          // For example, flag 1 and count 2, followed by element flag 0 and then element flag 1
          // with a type name, give an array whose first entry is null and whose second is a loaded
          // DownloadItem.
          if (reader.ReadBoolean()) {
            // The cast throws if the factory returns something other than a DownloadItem. Load has
            // to consume this item's fname and type bytes before the next element flag is read.
            this.items_free_game_required[items_free_game_required_i] = (DownloadListConfig.DownloadItem)SerializeObjectFactory.Create(reader.ReadString());
            this.items_free_game_required[items_free_game_required_i].Load(reader);
          }
          else this.items_free_game_required[items_free_game_required_i] = null;
        }
      }
      // write items_game_required
      if (reader.ReadBoolean()) {
        int items_game_requiredcount = reader.ReadInt32();
        this.items_game_required = new DownloadListConfig.DownloadItem[items_game_requiredcount];
        for (int items_game_required_i = 0; items_game_required_i < items_game_requiredcount; items_game_required_i++) {
          if (reader.ReadBoolean()) {
            this.items_game_required[items_game_required_i] = (DownloadListConfig.DownloadItem)SerializeObjectFactory.Create(reader.ReadString());
            this.items_game_required[items_game_required_i].Load(reader);
          }
          else this.items_game_required[items_game_required_i] = null;
        }
      }
      // write items_login_required
      if (reader.ReadBoolean()) {
        int items_login_requiredcount = reader.ReadInt32();
        this.items_login_required = new DownloadListConfig.DownloadItem[items_login_requiredcount];
        for (int items_login_required_i = 0; items_login_required_i < items_login_requiredcount; items_login_required_i++) {
          if (reader.ReadBoolean()) {
            this.items_login_required[items_login_required_i] = (DownloadListConfig.DownloadItem)SerializeObjectFactory.Create(reader.ReadString());
            this.items_login_required[items_login_required_i].Load(reader);
          }
          else this.items_login_required[items_login_required_i] = null;
        }
      }
      // write items_nontutorial_required
      if (reader.ReadBoolean()) {
        int items_nontutorial_requiredcount = reader.ReadInt32();
        this.items_nontutorial_required = new DownloadListConfig.DownloadItem[items_nontutorial_requiredcount];
        for (int items_nontutorial_required_i = 0; items_nontutorial_required_i < items_nontutorial_requiredcount; items_nontutorial_required_i++) {
          if (reader.ReadBoolean()) {
            this.items_nontutorial_required[items_nontutorial_required_i] = (DownloadListConfig.DownloadItem)SerializeObjectFactory.Create(reader.ReadString());
            this.items_nontutorial_required[items_nontutorial_required_i].Load(reader);
          }
          else this.items_nontutorial_required[items_nontutorial_required_i] = null;
        }
      }
      // write items_normal_game_required
      if (reader.ReadBoolean()) {
        int items_normal_game_requiredcount = reader.ReadInt32();
        this.items_normal_game_required = new DownloadListConfig.DownloadItem[items_normal_game_requiredcount];
        for (int items_normal_game_required_i = 0; items_normal_game_required_i < items_normal_game_requiredcount; items_normal_game_required_i++) {
          if (reader.ReadBoolean()) {
            this.items_normal_game_required[items_normal_game_required_i] = (DownloadListConfig.DownloadItem)SerializeObjectFactory.Create(reader.ReadString());
            this.items_normal_game_required[items_normal_game_required_i].Load(reader);
          }
          else this.items_normal_game_required[items_normal_game_required_i] = null;
        }
      }
      // write items_others
      if (reader.ReadBoolean()) {
        int items_otherscount = reader.ReadInt32();
        this.items_others = new DownloadListConfig.DownloadItem[items_otherscount];
        for (int items_others_i = 0; items_others_i < items_otherscount; items_others_i++) {
          if (reader.ReadBoolean()) {
            this.items_others[items_others_i] = (DownloadListConfig.DownloadItem)SerializeObjectFactory.Create(reader.ReadString());
            this.items_others[items_others_i].Load(reader);
          }
          else this.items_others[items_others_i] = null;
        }
      }
      // write items_rolecreateui_required
      if (reader.ReadBoolean()) {
        int items_rolecreateui_requiredcount = reader.ReadInt32();
        this.items_rolecreateui_required = new DownloadListConfig.DownloadItem[items_rolecreateui_requiredcount];
        for (int items_rolecreateui_required_i = 0; items_rolecreateui_required_i < items_rolecreateui_requiredcount; items_rolecreateui_required_i++) {
          if (reader.ReadBoolean()) {
            this.items_rolecreateui_required[items_rolecreateui_required_i] = (DownloadListConfig.DownloadItem)SerializeObjectFactory.Create(reader.ReadString());
            this.items_rolecreateui_required[items_rolecreateui_required_i].Load(reader);
          }
          else this.items_rolecreateui_required[items_rolecreateui_required_i] = null;
        }
      }
      // write items_tutorial
      if (reader.ReadBoolean()) {
        // items_tutorial is declared first but is read last among the lists, just before name.
        int items_tutorialcount = reader.ReadInt32();
        this.items_tutorial = new DownloadListConfig.DownloadItem[items_tutorialcount];
        for (int items_tutorial_i = 0; items_tutorial_i < items_tutorialcount; items_tutorial_i++) {
          if (reader.ReadBoolean()) {
            this.items_tutorial[items_tutorial_i] = (DownloadListConfig.DownloadItem)SerializeObjectFactory.Create(reader.ReadString());
            this.items_tutorial[items_tutorial_i].Load(reader);
          }
          else this.items_tutorial[items_tutorial_i] = null;
        }
      }
      // write name
      if (reader.ReadBoolean()) {
        // The inherited name ends this config's data, and a false flag leaves it unchanged.
        this.name = reader.ReadString();
      }
    }
  }
}
