/*
 * Holds one dancer's per-round figures and the hooks subclasses override. Initialize goes through
 * EnterMode, which stores the mode, zeroes the combo counters and then calls BindTargetPlayer;
 * Finish calls ActivateEffect. The input, pause and skip checks defer to the overridable
 * IsAvailable, IsReady and IsValid, which all return true here. Ranking reads the other dancers
 * from ActorRegistry, and the score multiplier comes from the mode's handler in ModeRuleRegistry.
 */
using Metadata;
using UnityEngine;

namespace DanceGame
{
	/// <summary>
	/// One dancer's state in a round: seat, score, combo, judgements, blood and aeration.
	/// </summary>
	public abstract class DanceRole
	{
		public long roleId;
		public int slot;
		public int pos;
		public float score;
		public int combo;

		private Gender gender;
		/// <summary>
		/// Starts at None, and the Perfect run starts at zero, until a grade is set.
		/// </summary>
		private JudgeGrade currentJudge = JudgeGrade.None;
		private int perfectCombo;
		private float blood;
		private int aeration;
		private int aeratinLevel;

		protected DanceRole(long playerId, Gender gender)
		{
			this.roleId = playerId;
			this.gender = gender;
		}

		public virtual bool Initialize(GameMode mode)
		{
			return EnterMode(mode);
		}

		/// <summary>
		/// Resets combo, max combo, miss chain and the Perfect run, but leaves score, blood and
		/// aeration as they were, so entering a mode again keeps them.
		/// </summary>
		public virtual bool EnterMode(GameMode mode)
		{
			Mode = mode;
			Combo = 0;
			MaxCombo = 0;
			MissChain = 0;
			perfectCombo = 0;
			// Runs after the reset, so an override sees the new Mode and the zeroed counters.
			BindTargetPlayer();
			return true;
		}

		protected virtual void BindTargetPlayer()
		{
		}

		public virtual bool Finish()
		{
			return ActivateEffect();
		}

		public virtual bool ActivateEffect()
		{
			return true;
		}

		public virtual bool IsInputEnabled()
		{
			return IsAvailable();
		}

		public virtual bool IsPauseAllowed()
		{
			return IsReady();
		}

		public virtual bool IsSkipAllowed()
		{
			return IsValid();
		}

		public virtual bool IsAvailable()
		{
			return true;
		}

		public virtual bool IsReady()
		{
			return true;
		}

		public virtual bool IsValid()
		{
			return true;
		}

		public void Release()
		{
			// Destroys the glow ring object, if there is one, and clears the reference, so a
			// second call does nothing.
			if (null != GlowRing)
			{
				Object.Destroy(GlowRing);
				GlowRing = null;
			}
		}

		public long PlayerId
		{
			get { return roleId; }
		}

		public long GetPlayerId()
		{
			return roleId;
		}

		public Gender GetGender()
		{
			return gender;
		}

		public int GetSlotIndex()
		{
			return slot;
		}

		public void SetSlot(int value)
		{
			slot = value;
		}

		public int GetSeatIndex()
		{
			return pos;
		}

		public void SetSeatIndex(int value)
		{
			pos = value;
		}

		/// <summary>
		/// 1-based place by score among the registered dancers; equal scores share a place.
		/// </summary>
		public int GetScoreRank()
		{
			// Starts at 1 and adds one for each other dancer with a strictly higher score: scores
			// 90, 80 and 80 give ranks 1, 2 and 2.
			int order = 1;
			foreach (DanceRole role in ActorRegistry.GetInstance().Entries.Values)
			{
				if (role != null && role != this && role.score > score)
				{
					order++;
				}
			}
			return order;
		}

		public GameMode Mode { get; private set; }

		public GameMode GetGameMode()
		{
			return Mode;
		}

		public float Score
		{
			get { return score; }
			set { score = value; }
		}

		public float GetScore()
		{
			return score;
		}

		public int Combo
		{
			get { return combo; }
			set { combo = value; }
		}

		public int GetCombo()
		{
			return combo;
		}

		public int MaxCombo { get; set; }

		public int GetMaxCombo()
		{
			return MaxCombo;
		}

		/// <summary>
		/// Setting a grade also counts the run of consecutive Perfects.
		/// </summary>
		public JudgeGrade CurrentJudge
		{
			get { return currentJudge; }
			set
			{
				currentJudge = value;
				// Each Perfect extends the run; any other grade, including PerfectEarly, which is
				// a different value from Perfect, resets it to zero.
				perfectCombo = value == JudgeGrade.Perfect ? perfectCombo + 1 : 0;
			}
		}

		public JudgeGrade LastJudge { get; set; }

		public JudgeGrade GetJudgeGrade()
		{
			return CurrentJudge;
		}

		public void SetJudgeGrade(int grade)
		{
			CurrentJudge = (JudgeGrade)grade;
		}

		public int GetPerfectCombo()
		{
			return perfectCombo;
		}

		public float GetScoreMultiplier()
		{
			ModeRuleHandler handler = ModeRuleRegistry.GetInstance().GetHandler(Mode);
			// Falls back to 1 when the mode has no registered handler.
			return handler == null ? 1f : handler.GetModeCoeff(this);
		}

		public int[] JudgeStats { get; set; }

		public int[] TotalJudgeStats { get; set; }

		public int DismissCount { get; set; }

		public int MissToCoolCount()
		{
			return DismissCount;
		}

		public int MissChain { get; set; }

		public float BubbleScore { get; set; }

		public float GetBlood()
		{
			return blood;
		}

		public void SetBlood(float value)
		{
			blood = value;
		}

		/// <summary>
		/// Raises the aeration (heart) value by one and keeps the level reached.
		/// </summary>
		public void AddAeration(int level)
		{
			// The level is overwritten with the latest value rather than the highest, while the
			// count only grows.
			aeratinLevel = level;
			aeration++;
		}

		public int Aeration()
		{
			return aeration;
		}

		public short HeartValue()
		{
			return (short)aeration;
		}

		public int GetHeartCount()
		{
			return aeration;
		}

		public int GetAeratinLevel()
		{
			return aeratinLevel;
		}

		public GameObject GlowRing { get; set; }
	}
}
