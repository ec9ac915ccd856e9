/*
 * Loads ten boolean arrays, one per graphics effect, plus the inherited name, from a binary
 * stream. Each array is a presence flag, an Int32 count and then one byte per element read by
 * ReadBoolean. A false presence flag leaves that array at its previous value, which is null on a
 * fresh object. The arrays come in alphabetical order of field name rather than declaration order,
 * and name is read between MotionBlur and PlayerEdgeLight.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata
{
    [Serializable]
    class GfxLevelSetting: Config
    {
        /// <summary>
        /// Each array has its own count and nothing in this loader ties them together, so their
        /// lengths can differ.
        /// </summary>
        public bool[] MirroReflection;
        public bool[] PlayerEdgeLight;
        public bool[] BloomLens;
        public bool[] CameraTransition;
        public bool[] ColorTransition;
        public bool[] DepthOfField;
        public bool[] FadeIn;
        public bool[] FadeOut;
        public bool[] Grayscale;
        public bool[] MotionBlur;
        protected override void _Load(BinaryReader reader)
        {
            // write BloomLens
            if(reader.ReadBoolean())
            {
                // For example, flag 1, count 3, then bytes 1, 0, 1 give BloomLens of true, false,
                // true, consuming seven bytes after the flag.
                int BloomLenscount = reader.ReadInt32();
                this.BloomLens = new bool[BloomLenscount];
                // ReadBoolean treats any nonzero byte as true.
                for(int BloomLens_i = 0; BloomLens_i < BloomLenscount; BloomLens_i++)
                    this.BloomLens[BloomLens_i] = reader.ReadBoolean();
            }
            // write CameraTransition
            if(reader.ReadBoolean())
            {
                // A count of 0 gives an empty array rather than null, and a negative count throws
                // during allocation.
                int CameraTransitioncount = reader.ReadInt32();
                this.CameraTransition = new bool[CameraTransitioncount];
                for(int CameraTransition_i = 0; CameraTransition_i < CameraTransitioncount; CameraTransition_i++)
                    this.CameraTransition[CameraTransition_i] = reader.ReadBoolean();
            }
            // write ColorTransition
            if(reader.ReadBoolean())
            {
                int ColorTransitioncount = reader.ReadInt32();
                this.ColorTransition = new bool[ColorTransitioncount];
                for(int ColorTransition_i = 0; ColorTransition_i < ColorTransitioncount; ColorTransition_i++)
                    this.ColorTransition[ColorTransition_i] = reader.ReadBoolean();
            }
            // write DepthOfField
            if(reader.ReadBoolean())
            {
                int DepthOfFieldcount = reader.ReadInt32();
                this.DepthOfField = new bool[DepthOfFieldcount];
                for(int DepthOfField_i = 0; DepthOfField_i < DepthOfFieldcount; DepthOfField_i++)
                    this.DepthOfField[DepthOfField_i] = reader.ReadBoolean();
            }
            // write FadeIn
            if(reader.ReadBoolean())
            {
                int FadeIncount = reader.ReadInt32();
                this.FadeIn = new bool[FadeIncount];
                for(int FadeIn_i = 0; FadeIn_i < FadeIncount; FadeIn_i++)
                    this.FadeIn[FadeIn_i] = reader.ReadBoolean();
            }
            // write FadeOut
            if(reader.ReadBoolean())
            {
                int FadeOutcount = reader.ReadInt32();
                this.FadeOut = new bool[FadeOutcount];
                for(int FadeOut_i = 0; FadeOut_i < FadeOutcount; FadeOut_i++)
                    this.FadeOut[FadeOut_i] = reader.ReadBoolean();
            }
            // write Grayscale
            if(reader.ReadBoolean())
            {
                int Grayscalecount = reader.ReadInt32();
                this.Grayscale = new bool[Grayscalecount];
                for(int Grayscale_i = 0; Grayscale_i < Grayscalecount; Grayscale_i++)
                    this.Grayscale[Grayscale_i] = reader.ReadBoolean();
            }
            // write MirroReflection
            if(reader.ReadBoolean())
            {
                // MirroReflection is declared first but is read after Grayscale, following the
                // sorted order.
                int MirroReflectioncount = reader.ReadInt32();
                this.MirroReflection = new bool[MirroReflectioncount];
                for(int MirroReflection_i = 0; MirroReflection_i < MirroReflectioncount; MirroReflection_i++)
                    this.MirroReflection[MirroReflection_i] = reader.ReadBoolean();
            }
            // write MotionBlur
            if(reader.ReadBoolean())
            {
                int MotionBlurcount = reader.ReadInt32();
                this.MotionBlur = new bool[MotionBlurcount];
                for(int MotionBlur_i = 0; MotionBlur_i < MotionBlurcount; MotionBlur_i++)
                    this.MotionBlur[MotionBlur_i] = reader.ReadBoolean();
            }
            // write name
            if(reader.ReadBoolean())
            {
                // name sits between MotionBlur and PlayerEdgeLight. A new effect's read therefore
                // has to go at its own sorted position to keep the stream aligned.
                this.name = reader.ReadString();
            }
            // write PlayerEdgeLight
            if(reader.ReadBoolean())
            {
                // PlayerEdgeLight is the last field in the stream.
                int PlayerEdgeLightcount = reader.ReadInt32();
                this.PlayerEdgeLight = new bool[PlayerEdgeLightcount];
                for(int PlayerEdgeLight_i = 0; PlayerEdgeLight_i < PlayerEdgeLightcount; PlayerEdgeLight_i++)
                    this.PlayerEdgeLight[PlayerEdgeLight_i] = reader.ReadBoolean();
            }
        }
    }
}
