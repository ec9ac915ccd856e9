/*
 * Loads a list of Language values, then resource names and UI font names, from a binary stream in
 * alphabetical field order, with the inherited name between languages and resouce_names. Languages
 * are stored as enum names with no per-element flags, while each name string has its own presence
 * flag.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata
{
    [Serializable]
    class LanguageSetConfig: Config
    {
        public string[] uifont_names = null;
        public string[] resouce_names = null;
        public Language[] languages = null;
        protected override void _Load(BinaryReader reader)
        {
            // write languages
            if(reader.ReadBoolean())
            {
                // Enum.Parse throws ArgumentException on any string that is neither a Language
                // member name nor a number, so one bad entry stops the load.
                int languagescount = reader.ReadInt32();
                this.languages = new Language[languagescount];
                for(int languages_i = 0; languages_i < languagescount; languages_i++)
                    this.languages[languages_i] = (Language)Enum.Parse(typeof(Language),reader.ReadString());
            }
            // write name
            if(reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            // write resouce_names
            if(reader.ReadBoolean())
            {
                int resouce_namescount = reader.ReadInt32();
                this.resouce_names = new string[resouce_namescount];
                for(int resouce_names_i = 0; resouce_names_i < resouce_namescount; resouce_names_i++)
                {
                    if(reader.ReadBoolean())
                        this.resouce_names[resouce_names_i] = reader.ReadString();
                    else
                        this.resouce_names[resouce_names_i] = null;
                }
            }
            // write uifont_names
            if(reader.ReadBoolean())
            {
                // uifont_names is declared first but is read last, and like resouce_names its
                // entries can be null.
                int uifont_namescount = reader.ReadInt32();
                this.uifont_names = new string[uifont_namescount];
                for(int uifont_names_i = 0; uifont_names_i < uifont_namescount; uifont_names_i++)
                {
                    if(reader.ReadBoolean())
                        this.uifont_names[uifont_names_i] = reader.ReadString();
                    else
                        this.uifont_names[uifont_names_i] = null;
                }
            }
        }
    }
}
