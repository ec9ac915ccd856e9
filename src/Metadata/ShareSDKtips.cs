/*
 * Config of text for a share dialog: content, title, description and a list of links. Reads follow
 * alphabetical field order, and the link array is a flag and a count, with each string behind its
 * own flag.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class ShareSDKtips : Config
    {
        public string shareContent;
        public string[] shareUrl;
        public string shareBoxTitle;
        public string shareBoxDescription;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
                name = reader.ReadString();
            if (reader.ReadBoolean())
                shareBoxDescription = reader.ReadString();
            if (reader.ReadBoolean())
                shareBoxTitle = reader.ReadString();
            if (reader.ReadBoolean())
                shareContent = reader.ReadString();
            if (reader.ReadBoolean()) 
            {
                shareUrl = new string[reader.ReadInt32()];
                for (int i = 0; i < shareUrl.Length; ++i) 
                {
                    // A false flag leaves that link slot null.
                    if (reader.ReadBoolean())
                        shareUrl[i] = reader.ReadString();
                }
            }
        }
    }
}
