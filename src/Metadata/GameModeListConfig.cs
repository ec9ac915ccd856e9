/*
 * Loads four lists of GameMode values, one per hall, plus the inherited name, from a binary
 * stream. Each list is an optional flag, a count and one enum name string per element, parsed with
 * Enum.Parse. The lists come in alphabetical order, with name read between freeHallGameModes and
 * newhandHallGameModes.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata
{
    [Serializable]
    class GameModeListConfig : Config
    {
        public GameMode[] newhandHallGameModes;
        public GameMode[] normalHallGameModes;
        public GameMode[] pvpHallGameModes;
        public GameMode[] freeHallGameModes;
        public GameModeListConfig(): base()
        {
        }
        protected override void _Load(BinaryReader reader)
        {
            // write freeHallGameModes
            if(reader.ReadBoolean())
            {
                // Elements have no per-element presence flag and cannot be null. A string that
                // names no GameMode member, or that differs in case, makes Enum.Parse throw
                // ArgumentException, and the exception leaves _Load before the remaining lists are
                // read.
                int freeHallGameModescount = reader.ReadInt32();
                this.freeHallGameModes = new GameMode[freeHallGameModescount];
                for(int freeHallGameModes_i = 0; freeHallGameModes_i < freeHallGameModescount; freeHallGameModes_i++)
                    this.freeHallGameModes[freeHallGameModes_i] = (GameMode)Enum.Parse(typeof(GameMode),reader.ReadString());
            }
            // write name
            if(reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            // write newhandHallGameModes
            if(reader.ReadBoolean())
            {
                // For example, flag 1 and count 2, followed by two mode-name strings, give a
                // two-element newhandHallGameModes.
                int newhandHallGameModescount = reader.ReadInt32();
                this.newhandHallGameModes = new GameMode[newhandHallGameModescount];
                for(int newhandHallGameModes_i = 0; newhandHallGameModes_i < newhandHallGameModescount; newhandHallGameModes_i++)
                    this.newhandHallGameModes[newhandHallGameModes_i] = (GameMode)Enum.Parse(typeof(GameMode),reader.ReadString());
            }
            // write normalHallGameModes
            if(reader.ReadBoolean())
            {
                int normalHallGameModescount = reader.ReadInt32();
                this.normalHallGameModes = new GameMode[normalHallGameModescount];
                for(int normalHallGameModes_i = 0; normalHallGameModes_i < normalHallGameModescount; normalHallGameModes_i++)
                    this.normalHallGameModes[normalHallGameModes_i] = (GameMode)Enum.Parse(typeof(GameMode),reader.ReadString());
            }
            // write pvpHallGameModes
            if(reader.ReadBoolean())
            {
                // pvpHallGameModes is declared third but is read last.
                int pvpHallGameModescount = reader.ReadInt32();
                this.pvpHallGameModes = new GameMode[pvpHallGameModescount];
                for(int pvpHallGameModes_i = 0; pvpHallGameModes_i < pvpHallGameModescount; pvpHallGameModes_i++)
                    this.pvpHallGameModes[pvpHallGameModes_i] = (GameMode)Enum.Parse(typeof(GameMode),reader.ReadString());
            }
        }
    }
}
