/*
 * Loads a list of error messages, each pairing a return code with a description, plus a fallback
 * unknownError text and the inherited name, from a binary stream.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata
{
    /// <summary>
    /// Because this is a value type, each array slot holds its own retcode and desc.
    /// </summary>
    [Serializable]
    struct ErrorMsg : ISerializableMetadataLoadable
    {
        public int retcode;
        public string desc;
        public void Load(BinaryReader reader)
        {
            // write desc
            if(reader.ReadBoolean())
            {
                this.desc = reader.ReadString();
            }
            // write retcode
            retcode = reader.ReadInt32();
        }
    }
    [Serializable]
    class ErrorMsgConfig : Config
    {
        public string unknownError;
        public ErrorMsg[] errorMsgs = null;
        protected override void _Load(BinaryReader reader)
        {
            // write errorMsgs
            if(reader.ReadBoolean())
            {
                // These elements carry no presence flag and cannot be null. Each one begins
                // directly with a type name.
                int errorMsgscount = reader.ReadInt32();
                this.errorMsgs = new ErrorMsg[errorMsgscount];
                for(int errorMsgs_i = 0; errorMsgs_i < errorMsgscount; errorMsgs_i++)
                {
                    // The cast unboxes the factory's result and throws if it is not an ErrorMsg.
                    // Load then runs on the array slot itself, so the values land in the array and
                    // not in a temporary copy.
                    this.errorMsgs[errorMsgs_i] = (ErrorMsg)SerializeObjectFactory.Create(reader.ReadString());
                    this.errorMsgs[errorMsgs_i].Load(reader);
                }
            }
            // write name
            if(reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            // write unknownError
            if(reader.ReadBoolean())
            {
                this.unknownError = reader.ReadString();
            }
        }
    }
}
