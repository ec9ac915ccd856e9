using DanceGame;
using Gameplay;

namespace Activities
{
    /// <summary>
    /// Plays the chart's mode track for the room's game mode: it walks the rows of one clip table,
    /// each row a start tick and one clip per lane, and picks another table at random when one
    /// runs out. A dancer's lane is its slot.
    /// </summary>
    internal class ActionPredictor
    {
        private readonly ActionTimeline.ModeTrack track;
        private readonly SeededRandom random;
        private ActionTimeline.ClipTable table;
        private int row;

        private class Cue : ActionCue
        {
            private readonly int startTick;
            private readonly string clipName;
            private readonly int actionBeat;

            public Cue(int startTick, string clipName, int actionBeat)
            {
                this.startTick = startTick;
                this.clipName = clipName;
                this.actionBeat = actionBeat;
            }

            public int GetStartTick() { return startTick; }

            public string GetClipName() { return clipName; }

            public int GetActionBeat() { return actionBeat; }
        }

        private ActionPredictor(ActionTimeline.ModeTrack track)
        {
            this.track = track;
            random = ActorRegistry.GetInstance().Randomizer ?? new SeededRandom(DanceDirector.GetInstance().GetRevision());
            NextTable();
        }

        /// <summary>
        /// Null when the chart has no mode track for the room's mode; the action table then drives
        /// every clip.
        /// </summary>
        public static ActionPredictor Create()
        {
            ActionTimeline.ModeTrack track = ActionTimeline.Instance.FindModeTrack(RoomState.GetInstance().GetGameMode());
            if (track == null || track.GetTrackCount() == 0 || track.GetLaneCount() == 0)
            {
                return null;
            }
            return new ActionPredictor(track);
        }

        /// <summary>
        /// The player's clip of the current row; a row lasts until the next row's tick, or one bar
        /// for the last row.
        /// </summary>
        public ActionCue Predict(Player player)
        {
            if (table == null || row >= table.Count())
            {
                return null;
            }
            DanceRole role = ActorRegistry.GetInstance().Get(player.GetId());
            int lane = role == null ? 0 : UnityEngine.Mathf.Clamp(role.GetSlotIndex() - 1, 0, track.GetLaneCount() - 1);
            int start = table.keys[row];
            int end = row + 1 < table.Count() ? table.keys[row + 1] : start + 384;
            return new Cue(start, table.GetValue(lane, row), (end - start) / 96);
        }

        public void Advance()
        {
            row++;
            if (table == null || row >= table.Count())
            {
                NextTable();
            }
        }

        private void NextTable()
        {
            ActionTimeline.NameList names;
            track.GetRandomAnimation(0, random, out table, out names);
            row = 0;
        }
    }
}
