/*
 * Aeration for team and other modes. Prepare finds the first words group and freezes the
 * main-track note found just before each aeration mark's end. On an entry start, BeginAeration
 * runs once per started flag. It weights the notes inside the current mark, sets pair counts over
 * six lanes and turns on the explosion UI for active players. UpdateAerationState marks the
 * current mark as prepared and restarts running notes on every lane. GetSortKey returns 1 for
 * Tap/Swipe and 2 for Hold/Flick on aeration marks, and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using DanceGame;
using ListItems;
using Gameplay;
using LANRAREL;
using App.Layout;

namespace Activities
{
	/// <summary>
	/// 组队模式及其他模式中的大放泡泡
	/// </summary>
	public class DefaultAerationController : AerationController
	{
		/// <summary>
		/// First words-track group; when null, most methods do nothing.
		/// </summary>
		private WordGroup wordGroup;

		private int firstPairCount;

		private int secondPairCount;

		private int thirdPairCount;

		public DefaultAerationController()
		{
		}
		
		public override void Prepare()
		{
			ActionTimeline timeline = ActionTimeline.Instance;
			foreach (ElementGroup group in timeline)
			{
				if (group.Kind() == TrackType.Words)
				{
					this.wordGroup = (group as WordGroup);
					break;
				}
			}
			this.MarkFrozenNotes();
		}

		public List<ChartObject> Create()
		{
			// Returns a new list of the aeration marks, which is empty without a words group.
			List<ChartObject> list = new List<ChartObject>();
			if (this.wordGroup != null)
			{
				foreach (ShowTimeObject mark in this.wordGroup)
				{
					if (mark.GetTrack() == MarkKind.Aeration)
					{
						list.Add(mark);
					}
				}
			}
			return list;
		}

		private void MarkFrozenNotes()
		{
			NoteProcessor processor = NoteProcessor.GetInstance();
			if (processor == null)
			{
				return;
			}
			NoteTrack track = processor.MainTrack();
			foreach (ShowTimeObject mark in this.Create())
			{
				// Looks up from the mark's last beat (end - 1), so a note starting exactly at its
				// end is not chosen.
				int num = ((ChartObject)mark).GetEnd() - 1;
				AerationNote note = track.GetChildAt(track.FindIndexBefore(num)) as AerationNote;
				if (note != null)
				{
					note.IsFrozen(true);
				}
			}
		}

		private ChartObject FindOverlapping(ChartObject[] m, int n, int o)
		{
			foreach (ChartObject item in m)
			{
				// End is inclusive: a mark from 100 to 200 matches a section starting at 200.
				if (n <= item.GetEnd() && o > item.GetPosition())
				{
					return item;
				}
			}
			return null;
		}
		
		public override void ResolveOverlaps()
		{
			NoteProcessor processor = NoteProcessor.GetInstance();
			if (processor != null)
			{
				NoteTrack track = processor.MainTrack();
				ChartObject[] marks = this.Create().ToArray();
				foreach (NoteProcessor.MarkPair pair in processor.Sections())
				{
					int start = pair.leftMark.GetPosition();
					int end = pair.rightMark.GetEnd();
					ChartObject m = this.FindOverlapping(marks, start, end);
					if (m != null)
					{
						ChartObject next = track.GetChildAfter(m.GetPosition());
						// The section is flagged only if a note starts inside the matched mark.
						if (next != null && next.GetPosition() < m.GetEnd())
						{
							pair.hasAerationNote = true;
						}
					}
				}
			}
		}

		public override void OnEntryStarted(AerationNote m)
		{
			this.BeginAeration(m);
		}
		
		public override void UpdateAerationState()
		{
			NoteProcessor processor = NoteProcessor.GetInstance();
			MusicPlayback playback = MusicPlayback.GetCurrent();
			if (this.wordGroup == null || processor == null || playback == null)
			{
				return;
			}
			int beat = playback.GetCurrentBeat();
			ShowTimeObject mark = this.wordGroup.GetChildAt(this.wordGroup.FindIndexBefore(beat)) as ShowTimeObject;
			if (mark == null)
			{
				return;
			}
			// Runs on every call while a mark lies before the current beat.
			mark.SetPrepared(true);
			this.ResetRunningNotes(processor.LaneOne());
			this.ResetRunningNotes(processor.LaneTwo());
			this.ResetRunningNotes(processor.LaneThree());
			this.ResetRunningNotes(processor.LaneFour());
			this.ResetRunningNotes(processor.LaneFive());
			this.ResetRunningNotes(processor.LaneSix());
		}
		
		private void ResetRunningNotes(NoteTrack m)
		{
			List<ChartObject> list = m.Children();
			int i = list.Count;
			// Scans from the track's current index and stops at the first Waiting note; Running
			// notes are reset to length 0 and begun again.
			for (int j = m.Index(); j < i; j++)
			{
				AerationNote note = list[j] as AerationNote;
				if (note.State() == AerationNote.NoteState.Waiting)
				{
					break;
				}
				if (note.State() == AerationNote.NoteState.Running)
				{
					note.SetLength(0);
					note.Begin();
				}
			}
		}
		
		private void CountAerationNotes(ShowTimeObject m)
		{
			// The index is a weighted count: Tap/Swipe add 1 and Hold/Flick add 2, so 3 taps and 1
			// hold give 5.
			base.AerationIndex(0);
			NoteProcessor processor = NoteProcessor.GetInstance();
			int i = 0;
			this.CountNotesInRange(m, processor.LaneOne().Children(), ref i);
			int j = 0;
			this.CountNotesInRange(m, processor.LaneTwo().Children(), ref j);
			// Each cursor ends at the number of notes positioned before the mark's end, including
			// those before its start, so pair counts are these cursor sums.
			this.firstPairCount = i + j;
			int k = 0;
			this.CountNotesInRange(m, processor.LaneThree().Children(), ref k);
			int l = 0;
			this.CountNotesInRange(m, processor.LaneFour().Children(), ref l);
			this.secondPairCount = k + l;
			int n = 0;
			this.CountNotesInRange(m, processor.LaneFive().Children(), ref n);
			int num = 0;
			this.CountNotesInRange(m, processor.LaneSix().Children(), ref num);
			this.thirdPairCount = n + num;
		}

		private void CountNotesInRange(ShowTimeObject m, List<ChartObject> n, ref int o)
		{
			// Notes before the mark's start advance the cursor without adding weight.
			while (o < n.Count && n[o].GetPosition() < ((ChartObject)m).GetPosition() + ((ChartObject)m).GetLength())
			{
				ChartObject item = n[o];
				if (item.GetPosition() >= ((ChartObject)m).GetPosition())
				{
					AerationNote note = item as AerationNote;
					if (note != null)
					{
						switch (note.ControllerType())
						{
						case NoteController.ControllerType.Tap:
						case NoteController.ControllerType.Swipe:
							base.AerationIndex(this.AerationIndex() + 1);
							break;
						case NoteController.ControllerType.Hold:
						case NoteController.ControllerType.Flick:
							base.AerationIndex(this.AerationIndex() + 2);
							break;
						}
					}
				}
				o++;
			}
		}

		private void BeginAeration(AerationNote m)
		{
			// Later entries are ignored until IsStarted(false) is called.
			if (this.IsStarted())
			{
				return;
			}
			this.Phase(-1);
			base.IsStarted(true);
			if (this.wordGroup != null)
			{
				int location = this.wordGroup.FindIndexBefore(m.GetPosition());
				ShowTimeObject mark = this.wordGroup.GetChildAt(location) as ShowTimeObject;
				this.CountAerationNotes(mark);
			}
			// Audience and guest roles get no explosion UI.
			if (RoomState.GetInstance().GetRoomKind() != PlayerRole.Audience && RoomState.GetInstance().GetRoomKind() != PlayerRole.Guest)
			{
				PlayRoomController playRoom = UIControllerProvider.GetPlayRoom();
				playRoom.SetExplosion(true);
			}
		}

		public override int GetSortKey(AerationNote m)
		{
			if (this.wordGroup != null && m != null)
			{
				MarkKind t = this.wordGroup.GetOrCreate(m.GetPosition());
				bool flag = t == MarkKind.Aeration;
				if (flag)
				{
					if (m.ControllerType() == NoteController.ControllerType.Tap || m.ControllerType() == NoteController.ControllerType.Swipe)
					{
						return 1;
					}
					return 2;
				}
			}
			return 0;
		}
	}
}
