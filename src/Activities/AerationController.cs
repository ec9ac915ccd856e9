/*
 * Sets up and runs an aeration burst over the chart's notes. Create picks a subclass from the
 * room's game mode and calls its Prepare before returning it. StartAeration builds a sorted array
 * of note entries from the main note track on its first call and keeps it. It then sends a begin
 * command and lengthens up to the requested number of waiting notes, starting at the given
 * position. Subclasses read and write the shared phase, started flag and aeration index through
 * the accessor pairs, and the constructor sets phase to -1.
 */
using System;
using System.Collections.Generic;
using DanceGame;
using Gameplay;
using ListItems;
using LANRAREL;
using UnityEngine;
using App.Layout;

namespace Activities
{
	public abstract class AerationController
	{
		/// <summary>
		/// One timing point of a note; Hold and Flick notes produce two entries that point to the
		/// same note.
		/// </summary>
		private class SortEntry
		{
			public AerationNote target;
			public int sortKey;
		}
		
		/// <summary>
		/// Null until BuildEntries succeeds, then fixed and sorted ascending by sortKey.
		/// </summary>
		private SortEntry[] entries;

		private int aerationIndex;

		private bool isStarted;

		private int phase;

		public abstract int GetSortKey(AerationNote p0);
		
		public abstract void Prepare();
		
		public AerationController()
		{
			this.Phase(-1);
		}

		public static AerationController Create()
		{
			// No room, an unlisted mode or StarTeam all keep the default controller.
			AerationController result = new DefaultAerationController();
			RoomState room = RoomState.GetInstance();
			if (room != null)
			{
				switch (room.GetGameMode())
				{
				case Metadata.GameMode.StarLovers:
				case Metadata.GameMode.StarTouchLovers:
				case Metadata.GameMode.StarQuestion:
				case Metadata.GameMode.StarTouchQuestion:
					result = new StandardAerationController();
					break;
				case Metadata.GameMode.StarBubble:
					result = new BubbleAerationController();
					break;
				case Metadata.GameMode.StarTeam:
					break;
				}
			}
			// Prepare runs here, so each controller is fully set up before the caller gets it.
			result.Prepare();
			return result;
		}

		private void BuildEntries()
		{
			// Built only once; later calls reuse the cached array even if the track changes.
			if (this.entries != null)
			{
				return;
			}
			NoteProcessor processor = NoteProcessor.GetInstance();
			if (processor == null)
			{
				return;
			}
			List<SortEntry> list = new List<SortEntry>();
			NoteTrack track = processor.MainTrack();
			foreach (ChartObject item in track)
			{
				AerationNote note = item as AerationNote;
				// Tap and Swipe add one key at the note's position, Hold adds two at its position,
				// and Flick adds its position and its end; a flick at 960 ending at 1152 gives
				// keys 960 and 1152.
				switch (note.ControllerType())
				{
				case NoteController.ControllerType.Tap:
				case NoteController.ControllerType.Swipe:
				{
					SortEntry entry = new SortEntry();
					entry.target = note;
					entry.sortKey = item.GetPosition();
					list.Add(entry);
					break;
				}
				case NoteController.ControllerType.Hold:
				{
					SortEntry entry = new SortEntry();
					entry.target = note;
					entry.sortKey = item.GetPosition();
					list.Add(entry);
					entry = new SortEntry();
					entry.target = note;
					entry.sortKey = item.GetPosition();
					list.Add(entry);
					break;
				}
				case NoteController.ControllerType.Flick:
				{
					SortEntry entry = new SortEntry();
					entry.target = note;
					entry.sortKey = item.GetPosition();
					list.Add(entry);
					entry = new SortEntry();
					entry.target = note;
					entry.sortKey = item.GetEnd();
					list.Add(entry);
					break;
				}
				}
			}
			// The binary search in StartAeration needs this ascending order.
			list.Sort((SortEntry m, SortEntry n) => m.sortKey.CompareTo(n.sortKey));
			this.entries = list.ToArray();
		}
		
		private void SendAerationBegin()
		{
			NoteProcessor processor = NoteProcessor.GetInstance();
			HitResultRecorder recorder = processor.JudgeEffects();
			PlayerAeratinBegin playerAeratinBegin = new PlayerAeratinBegin();
			playerAeratinBegin.index = recorder.GetCount();
			StarPlayer starPlayer = StarPlayer.Instance();
			playerAeratinBegin.level = starPlayer.GetAeratinLevel();
			ProtocolSender.SendCommand(playerAeratinBegin);
		}

		public int StartAeration(int totalAerationCount, int aerationStartPosition)
		{
			DebugLog.Assert(aerationStartPosition >= 0 && totalAerationCount >= 1);
			DebugLog.Log("aerationStartPosition={0}, totalAerationCount={1}", new object[]
			{
				aerationStartPosition,
				totalAerationCount
			});
			this.BuildEntries();
			this.SendAerationBegin();
			int num = 0;
			if (this.entries != null)
			{
				SortEntry[] array = this.entries;
				int key = aerationStartPosition;
				// A negative result is taken as the complement of the insertion point; with keys
				// 100, 200, 300 and a start of 150, ~start gives index 1.
				int start = ExtendedBinarySearch.BinarySearch<SortEntry>(array, key, (SortEntry entry) => entry.sortKey);
				if (start < 0)
				{
					start = ~start;
				}
				// Only Waiting notes count toward totalAerationCount, and other entries are
				// skipped; a note with two entries can be lengthened twice.
				for (int i = start; i < this.entries.Length; i++)
				{
					if (num >= totalAerationCount)
					{
						break;
					}
					SortEntry current = this.entries[i];
					AerationNote note = current.target;
					if (note.State() == AerationNote.NoteState.Waiting)
					{
						note.SetLength(note.AerationCount() + 1);
						num++;
					}
				}
			}
			// May be below totalAerationCount near the track's end, and is 0 when no entries could
			// be built.
			return num;
		}
		
		/// <summary>
		/// Deletes every aeration mark from the first words group in the timeline; does nothing if
		/// there is no such group.
		/// </summary>
		protected void RemoveUnavailable()
		{
			ActionTimeline timeline = ActionTimeline.Instance;
			WordGroup words = null;
			foreach (ElementGroup group in timeline)
			{
				if (group.Kind() == TrackType.Words)
				{
					words = (group as WordGroup);
					break;
				}
			}
			if (words != null)
			{
				words.Children().RemoveAll((ChartObject m) => (m as ShowTimeObject).GetTrack() == MarkKind.Aeration);
			}
		}

		public virtual void UpdateAerationState()
		{
		}

		public virtual void ResolveOverlaps()
		{
		}

		public virtual void OnEntryStarted(AerationNote m)
		{
		}

		
		public int AerationIndex()
		{
			return this.aerationIndex;
		}

		
		protected void AerationIndex(int m)
		{
			this.aerationIndex = m;
		}

		
		public bool IsStarted()
		{
			return this.isStarted;
		}

		
		public void IsStarted(bool m)
		{
			this.isStarted = m;
		}

		
		public int Phase()
		{
			return this.phase;
		}
		
		
		public void Phase(int m)
		{
			this.phase = m;
		}
	}
}
