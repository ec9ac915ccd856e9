/*
 * Turns judgement results into score, aeration bonus and health changes for the star player. Every
 * coefficient and table comes from one StarNumericalValueConfig, loaded when the lazily created
 * singleton is first built. Scores are products of table lookups and rate factors, and a mode
 * handler for the player's game mode overrides the config's coefficients. Some methods change
 * player state as a side effect: note scoring increments the combo count, aeration scoring
 * advances the phase, and the health update can trigger a punishment and a countdown.
 */
using Metadata;
using UnityEngine;

namespace DanceGame
{
	internal class ScoreCalculator
	{
		private ScoreCalculator()
		{
			config = Config.Item<StarNumericalValueConfig>();
		}

		/// <summary>
		/// The cast throws for any role that is not a StarPlayer. For example, grade 10 with combo
		/// 25 and no handler gives 50 × 1.5 × 1.2 = 90.
		/// </summary>
		public float CalculateBaseScore(DanceRole section)
		{
			StarPlayer player = (StarPlayer)section;
			float num = 50f;
			float num2 = GradeRateScore(player.GetJudgeGrade());
			float num3 = ComboRateScore(player.GetCombo());
			float num4 = 1f;
			ModeRuleHandler handler = ModeRuleRegistry.GetInstance().GetHandler(player.GetGameMode());
			if (handler != null)
			{
				num4 = handler.GetSpecCoeff(player);
			}
			float num5 = 1f;
			return num * num2 * num3 * num4 * num5;
		}

		private float ComboRateScore(int combo)
		{
			// Integer division drops the remainder first, so the rate rises by 0.1 per ten combo:
			// 25 gives 1 + 2 / 10 = 1.2, and the rate is capped at 2 from combo 100.
			float num = 1f + combo / 10 / 10f;
			if (num > 2f)
			{
				num = 2f;
			}
			return num;
		}

		private float GradeRateScore(JudgeGrade grade)
		{
			float num = 0f;
			if ((int)grade >= 0 && (int)grade <= 10)
			{
				// Grade 5 gives 0.75 × 0.5 × 1.5 = 0.5625 and grade 10 gives 1.5; grades outside 0
				// to 10 score 0.
				num = 0.75f * ((int)grade / 10f) * (1f + (int)grade / 10f);
			}
			return num;
		}

		public float GetIdleScore(DanceRole note)
		{
			return 0f;
		}

		public float CalculateScoreWithMultiplier(DanceRole note)
		{
			float num = ActuallyComputeBubbleSpaceAccuracyRateScore(note.GetJudgeGrade(), note.GetPerfectCombo());
			return num * note.GetScoreMultiplier();
		}

		public float CalculateNoteScoreChecked(global::Activities.NoteController.JudgeInfo noteData)
		{
			// The zero-grade check reads the singleton StarPlayer, not the note data. Only a
			// non-zero grade reaches the base score and its combo increment.
			if (StarPlayer.Instance().GetJudgeGrade() == 0)
			{
				return 0f;
			}
			return NoteBaseScoreAndModifyCombo(noteData);
		}

		public float GetAeratinDecrement(DanceRole note)
		{
			if (note.GetJudgeGrade() == 0)
			{
				return config.bubbleAeratinVauleDec;
			}
			return StarPlayer.Instance().Tempo();
		}

		public float GetAeratinLevelStart(int level)
		{
			return config.bubbleAeratinLevelTable[level].start;
		}

		public float CalculateNoteTotalScore(global::Activities.NoteController.JudgeInfo noteData)
		{
			StarPlayer player = StarPlayer.Instance();
			float num = NoteBaseScoreAndModifyCombo(noteData);
			float num2 = ActuallyComputeSingleNoteScore(player.GetJudgeGrade(), player.CurrentGrade().GetDifficulty());
			float num3 = GetComboRate(player.GetCombo());
			// These config coefficients are the defaults, and a mode handler, when one exists,
			// replaces both.
			float num4 = config.specCoeff;
			float num5 = config.modeCoeff;
			ModeRuleHandler handler = ModeRuleRegistry.GetInstance().GetHandler(player.GetGameMode());
			if (handler != null)
			{
				num4 = handler.GetSpecCoeff(player);
				num5 = handler.GetModeCoeff(player);
			}
			float num6 = config.otherCoeff;
			float num7 = num * num2 * num3 * num4 * num5 * num6;
			return num7;
		}

		private float NoteBaseScoreAndModifyCombo(global::Activities.NoteController.JudgeInfo noteData)
		{
			float num = config.noteBaseScoreTable[(int)noteData.Note.ControllerType()];
			if (noteData.Visual.NoteGroup != 0)
			{
				num += doubleNoteBonus;
			}
			// This runs on every call, so each scored note bumps the combo count before any combo
			// rate is read.
			StarPlayer.Instance().ComboCount++;
			return num;
		}

		public float GetAeratinRate(DanceRole section)
		{
			StarPlayer player = (StarPlayer)section;
			if (player.MaxStreak() > 0 && player.CurrentGrade().AerationCount() > 0)
			{
				return config.bubbleAeratinLevelTable[player.GetAeratinLevel()].rate;
			}
			return 1f;
		}

		public float GetAeratinAmplifiedScore(DanceRole note)
		{
			StarPlayer player = (StarPlayer)note;
			global::Activities.NoteProcessor processor = global::Activities.NoteProcessor.GetInstance();
			global::Activities.AerationController aeration = processor.EffectController();
			// Pays only while aeration is running for the current grade. A hit advances the phase
			// and pays when the phase reaches index minus one: index 5 with phase 3 becomes 4 and
			// pays 5 × aeratinBaseScore × rate. A zero grade resets the phase to -1 and pays
			// nothing.
			if (aeration.IsStarted() && aeration.GetSortKey(player.CurrentGrade()) > 0)
			{
				if (player.GetJudgeGrade() != 0)
				{
					int num = aeration.AerationIndex();
					aeration.Phase(aeration.Phase() + 1);
					if (num - 1 == aeration.Phase())
					{
						float num2 = 1f;
						int num3 = config.aeratinAmplifyRateTable.Length;
						if (num3 > 0)
						{
							for (int i = num3 - 1; i >= 0; i--)
							{
								if (num >= config.aeratinAmplifyRateTable[i].start)
								{
									num2 = config.aeratinAmplifyRateTable[i].rate;
									break;
								}
							}
						}
						return num * config.aeratinBaseScore * num2;
					}
				}
				else
				{
					aeration.Phase(-1);
					aeration.UpdateAerationState();
					return 0f;
				}
			}
			return 0f;
		}

		public float GetComboRate(int combo)
		{
			int num = config.comboRateTable.Length;
			if (num == 0)
			{
				return 1f;
			}
			// Scans from the last entry for the first start the combo reaches. With starts 0, 10,
			// 50, a combo of 30 gets the second rate; a combo below every start gives 1.
			for (int i = num - 1; i >= 0; i--)
			{
				if (combo >= config.comboRateTable[i].start)
				{
					return config.comboRateTable[i].rate;
				}
			}
			return 1f;
		}

		private float ActuallyComputeBubbleSpaceAccuracyRateScore(JudgeGrade accuracyRate, int combo)
		{
			float num = 0f;
			if ((int)accuracyRate >= 0 && (int)accuracyRate <= 10)
			{
				num = config.bubbleSpaceAccuracyRateScoreTable[(int)accuracyRate];
			}
			if (accuracyRate == JudgeGrade.Perfect)
			{
				int num2 = config.bubbleSpacePerfectCombolRateScoreTable.Length - 1;
				// The combo is clamped to the last index, so long streaks reuse the final entry.
				num *= config.bubbleSpacePerfectCombolRateScoreTable[Mathf.Min(combo, num2)];
			}
			return num;
		}

		private float ActuallyComputeSingleNoteScore(JudgeGrade accuracyRate, int level)
		{
			float num = 0f;
			if ((int)accuracyRate >= 0 && (int)accuracyRate <= 10)
			{
				num = config.noteAccuracyRateScoreTable[level][(int)accuracyRate];
			}
			return num;
		}

		public float GetNoScore(DanceRole note)
		{
			return 0f;
		}

		public void ApplyBloodChange(DanceRole section)
		{
			StarPlayer player = (StarPlayer)section;
			global::Gameplay.MusicInfo music = global::Gameplay.MusicCatalog.Instance().FindTrack(global::Gameplay.RoomState.GetInstance().GetSelectedSceneIndex());
			global::ListItems.PlayRoomController playRoom = global::ListItems.UIControllerProvider.GetPlayRoom();
			if (player.GetJudgeGrade() == 0)
			{
				float num = section.GetBlood();
				// A miss deducts blood only outside the window that begins at the stored
				// CoolCharges position and lasts missPunishPhase × 96 beats; -1 means there is no
				// window.
				if (player.CoolCharges() == -1 || MusicPlayback.GetCurrent().GetCurrentBeat() > player.CoolCharges() + config.missPunishPhase * 96)
				{
					section.SetBlood(section.GetBlood() - config.bloodDecTable[global::Gameplay.LocalPlayer.GetInstance().VipLevel()][music.Level - 1]);
				}
				// Low HP is flagged when blood falls across 35% of bloodFull, e.g. from 40 to 30
				// with a full value of 100.
				float num2 = config.bloodFull * 0.35f;
				if (num >= num2 && section.GetBlood() <= num2)
				{
					playRoom.SetLowHp(true);
				}
				// Empty blood sends the punishment, starts a new window at the current position,
				// refills blood and reactivates notes up to 384 past that position.
				if (section.GetBlood() <= 0f)
				{
					RequestSender.SendStarPunish();
					int num3 = player.CurrentGrade().GetPosition();
					player.CoolCharges(num3);
					section.SetBlood(config.bloodFull);
					playRoom.SetLowHp(false);
					global::Activities.NoteProcessor processor = global::Activities.NoteProcessor.GetInstance();
					processor.ActivateRange(num3, num3 + 384);
					if (null != MBStarCountdown1New.Instance)
					{
						MBStarCountdown1New.Instance.CountDownType = global::ListItems.CountdownKind.Default;
					}
					playRoom.SetRoundCountDown(true);
				}
			}
			// Grade 0 is in this range, so a miss also gets its recovery entry, which is clamped
			// at bloodFull.
			if ((int)player.GetJudgeGrade() >= 0 && (int)player.GetJudgeGrade() <= 10)
			{
				float num4 = section.GetBlood();
				float num5 = config.bloodFull * 0.35f;
				section.SetBlood(section.GetBlood() + config.recoverIncTable[player.CurrentGrade().GetDifficulty()][(int)player.GetJudgeGrade()]);
				if (section.GetBlood() > config.bloodFull)
				{
					section.SetBlood(config.bloodFull);
				}
				if (num4 <= num5 && section.GetBlood() >= num5)
				{
					playRoom.SetLowHp(false);
				}
			}
		}

		public static ScoreCalculator GetScoreCalculator()
		{
			if (instance == null)
			{
				instance = new ScoreCalculator();
			}
			return instance;
		}

		private StarNumericalValueConfig config;

		public float doubleNoteBonus;

		private static ScoreCalculator instance = null;
	}
}
