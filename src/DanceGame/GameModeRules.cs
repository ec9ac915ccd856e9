/*
 * Decodes a game mode integer by bit tests. The low 16 bits hold a sub-mode number, and bits
 * 0x10000, 0x20000, 0x40000 and 0x80000 mark team, lovers, touch and question play. Each test has
 * one overload that takes a mode and one that reads the room's current mode. GameModePresets
 * returns fixed lists of modes.
 */
using System;

namespace DanceGame
{
    class GameModeRules
    {
        private GameModeRules()
        {
        }
        private static GameModeRules _instance = null;

        public bool IsVos4Key(Metadata.GameMode l) { return (162 == ((Int32)l & 0xFFFF)); }
        public bool IsNone(Metadata.GameMode l) { return false; }
        /// <summary>
        /// Tests only the low 16 bits. A mode of 0x2000A counts as standard and as lovers at the
        /// same time.
        /// </summary>
        public bool IsStandard(Metadata.GameMode l) { return (10 == ((Int32)l & 0xFFFF)); }
        public bool IsTouch(Metadata.GameMode l) { return (((Int32)l & 0x40000) != 0); }
        /// <summary>
        /// True when neither the team bit nor the lovers bit is set. For example 0x4000A, with only
        /// the touch bit, is plain.
        /// </summary>
        public bool IsPlain(Metadata.GameMode l) { return (((Int32)l & 0x30000) == 0); }
        public bool IsLovers(Metadata.GameMode l) { return (((Int32)l & 0x20000) != 0); }
        public bool IsTeam(Metadata.GameMode l) { return (((Int32)l & 0x10000) != 0); }
        public bool IsBubble(Metadata.GameMode l) { return (101 == ((Int32)l & 0xFFFF)); }
        /// <summary>
        /// Needs both 0x80000 and 0x20000, so any mode that passes this check also passes
        /// IsLovers.
        /// </summary>
        public bool IsQuestion(Metadata.GameMode l) { return (0xA0000 == ((Int32)l & 0xA0000)); }

        public bool IsVos4Key() { return IsVos4Key(global::Gameplay.RoomState.GetInstance().GetGameMode()); }
        public bool IsNone() { return IsNone(global::Gameplay.RoomState.GetInstance().GetGameMode()); }
        public bool IsStandard() { return IsStandard(global::Gameplay.RoomState.GetInstance().GetGameMode()); }
        public bool IsTouch() { return IsTouch(global::Gameplay.RoomState.GetInstance().GetGameMode()); }

        /// <summary>
        /// True only in the result phase when the color buff effect is above zero.
        /// </summary>
        public bool HasColorBuff() { return global::Gameplay.RoomState.GetInstance().IsResultPhase() && (Int32)(global::Activities.BuffManager.GetInstance().GetEffectOfType(Metadata.BuffSetTemplate.Type.Color)) > 0; }
        public bool IsPlain() { return IsPlain(global::Gameplay.RoomState.GetInstance().GetGameMode()); }
        public bool IsLovers() { return IsLovers(global::Gameplay.RoomState.GetInstance().GetGameMode()); }
        public bool IsTeam() { return IsTeam(global::Gameplay.RoomState.GetInstance().GetGameMode()); }
        public bool IsBubble() { return IsBubble(global::Gameplay.RoomState.GetInstance().GetGameMode()); }
        public bool IsQuestion() { return IsQuestion(global::Gameplay.RoomState.GetInstance().GetGameMode()); }

        /// <summary>
        /// Checks run in order and the first match wins. A mode with both the team and lovers bits
        /// returns 2. A team mode whose room maximum is neither 4 nor 6 falls through to -1.
        /// </summary>
        public Int32 GetModeLevel(Metadata.GameMode l)
        {
            if (IsPlain(l))
                return 1;
            if (IsLovers(l) || IsQuestion(l))
                return 2;
            if (IsTeam(l))
            {
                if (global::Gameplay.RoomState.GetInstance().GetMaxPlayers() == 4)
                    return 2;
                if (global::Gameplay.RoomState.GetInstance().GetMaxPlayers() == 6)
                    return 3;
            }

            return -1;
        }

        /// <summary>
        /// Created on first use and then reused for every later call.
        /// </summary>
        public static GameModeRules GetInstance()
        {
            if (_instance == null)
            {
                _instance = new GameModeRules();
            }
            return _instance;
        }
    }

    class GameModePresets
    {
        /// <summary>
        /// Each call returns a new array, so callers may change it without affecting later calls.
        /// </summary>
        public static Metadata.GameMode[] GetVos4KeyModes()
        {
            return new Metadata.GameMode[]
            {
                Metadata.GameMode.VOSNormal4Key,
            };
        }

        public static Metadata.GameMode[] GetStarModes()
        {
            return new Metadata.GameMode[]
            {
                Metadata.GameMode.StarNormal,
                Metadata.GameMode.StarTouch,
                Metadata.GameMode.StarLovers,
                Metadata.GameMode.StarBubble,
            };
        }
    }
}
