/*
 * Config holding a list of issue strings. The stream has a flag for the array, its count, then
 * each string behind its own flag, with the inherited name last.
 */
using System;

namespace Metadata
{
    [Serializable]
    internal class LogIssueConfig : Config
    {
        public string[] issues;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean()) 
            {
                issues = new string[reader.ReadInt32()];
                for (int i = 0; i < issues.Length; ++i) 
                {
                    if (reader.ReadBoolean())
                        issues[i] = reader.ReadString();
                }
            }
            if (reader.ReadBoolean())
                name = reader.ReadString();
        }
    }
}
