/*
 * Reads an optional list of file names and then the inherited name from a binary stream, with each
 * string behind its own presence flag.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata
{
    [Serializable]
    class CacheWhiteListConfig : Config
    {
        public string[] file_names = null;
        protected override void _Load(BinaryReader reader)
        {
            // write file_names
            if(reader.ReadBoolean())
            {
                int file_namescount = reader.ReadInt32();
                this.file_names = new string[file_namescount];
                for(int file_names_i = 0; file_names_i < file_namescount; file_names_i++)
                {
                    // For example, flag 1, count 2, then flag 1 with "a" and then flag 0 give
                    // file_names of "a" and null.
                    if(reader.ReadBoolean())
                        this.file_names[file_names_i] = reader.ReadString();
                    else
                        this.file_names[file_names_i] = null;
                }
            }
            // write name
            if(reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
        }
    }
}
