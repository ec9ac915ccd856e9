/*
 * Loads two feedback strings and the inherited name from a binary stream. Each is behind a
 * presence flag, and they are read in alphabetical order, so feedback_selectTime comes before
 * feedback_thanks.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata
{
    [Serializable]
    class FeedbackString: Config
    {
        public string feedback_thanks;
        public string feedback_selectTime;
        protected override void _Load(BinaryReader reader)
        {
            // write feedback_selectTime
            if(reader.ReadBoolean())
            {
                // A false flag leaves the field at its previous value.
                this.feedback_selectTime = reader.ReadString();
            }
            // write feedback_thanks
            if(reader.ReadBoolean())
            {
                this.feedback_thanks = reader.ReadString();
            }
            // write name
            if(reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
        }
    }
}
