/*
 * Loads seven float tuning values for notes, hit audio and the camera, plus the inherited name,
 * from a binary stream in alphabetical field order.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata
{
    [Serializable]
    class StarDanceProcessorConfig : Config
    {
        public float ShowNoteDeltaPos;
        public float NoteBaseScale;
        public float LongNoteAudioFadeOutTime;
        public float MinHitClipInterval;
        public float cameraDistance;
        public float cameraHeightAboveBip;
        public float cameraSpeed;
        protected override void _Load(BinaryReader reader)
        {
            // write cameraDistance
            cameraDistance = reader.ReadSingle();
            // write cameraHeightAboveBip
            cameraHeightAboveBip = reader.ReadSingle();
            // write cameraSpeed
            cameraSpeed = reader.ReadSingle();
            // write LongNoteAudioFadeOutTime
            LongNoteAudioFadeOutTime = reader.ReadSingle();
            // write MinHitClipInterval
            MinHitClipInterval = reader.ReadSingle();
            // write name
            if(reader.ReadBoolean())
            {
                // The floats carry no presence flag, so every completed load assigns them. Only
                // name can be skipped, and it sits between MinHitClipInterval and NoteBaseScale.
                this.name = reader.ReadString();
            }
            // write NoteBaseScale
            NoteBaseScale = reader.ReadSingle();
            // write ShowNoteDeltaPos
            ShowNoteDeltaPos = reader.ReadSingle();
        }
    }
}
