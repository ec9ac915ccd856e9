/*
 * Defines per-game-mode rules applied to a dancer during note judging, and maps detailed judge
 * grades to coarse types. ModeRuleRegistry builds one ModeRuleHandler per supported GameMode on
 * first use and returns it by mode; each handler offers spawn, hit and miss hooks plus two score
 * coefficients. The star handlers derive from StarNormalMode, which refills blood when a note
 * spawns and drives the combo, rank and explosion display on a hit; the lovers and bubble variants
 * also use up one MaxStreak when the hit grade has aeration. JudgeMapper folds early and late
 * grades into one JudgeType.
 */
using System.Collections.Generic;


namespace DanceGame
{
    using Metadata;
    using Activities;
    using ListItems;

	/// <summary>
	/// 角色判定基类
	/// </summary>
    internal abstract class ModeRuleHandler
    {
        public abstract bool OnNoteSpawn(DanceRole r);

        public abstract bool CanHit(DanceRole r);

        public abstract bool CanMiss(DanceRole r);

        public abstract bool OnNoteHit(DanceRole r);

        /// <summary>
        /// Defaults of 1.0 leave scores unscaled for handlers that do not override them, such as
        /// VosNormalMode.
        /// </summary>
        public virtual float GetSpecCoeff(DanceRole g)
        {
            return 1.0f;
        }

        public virtual float GetModeCoeff(DanceRole g)
        {
            return 1.0f;
        }
    } 
  

    /// <summary>
    /// 判定过滤器
    /// </summary>
    internal class ModeRuleRegistry
    {
        /// <summary>
        /// Static and filled by Startup, which runs only through the private constructor; a second
        /// run would throw on the duplicate keys, so the singleton guard keeps it to one.
        /// </summary>
        private static Dictionary<GameMode, ModeRuleHandler> mvs = new Dictionary<GameMode,ModeRuleHandler>();
        private static ModeRuleRegistry sgFilter = null;
        private ModeRuleRegistry()
        {
            Startup();
        }

        private static void Startup()
        {
            mvs.Add(GameMode.VOSNormal4Key, new VosNormalMode());
            mvs.Add(GameMode.StarNormal, new StarNormalMode());
            mvs.Add(GameMode.StarTouch, new StarTouchMode());
            mvs.Add(GameMode.StarLovers, new StarLoversMode());
            mvs.Add(GameMode.StarTeam, new StarTeamMode());
            mvs.Add(GameMode.StarBubble,      new StarBubbleMode());
            mvs.Add(GameMode.StarBubbleLovers, new StarBubbleLoversMode());
            mvs.Add(GameMode.StarBubbleTeam,  new StarBubbleTeamMode());
            // StarTouchLovers gets its own StarLoversMode object, sharing behaviour but not the
            // instance.
            mvs.Add(GameMode.StarTouchLovers, new StarLoversMode());

            // Each question mode gets a separate StarQuestionMode, so their answer state is kept
            // apart.
            mvs.Add(GameMode.StarQuestion, new StarQuestionMode());
            mvs.Add(GameMode.StarTouchQuestion, new StarQuestionMode());
            mvs.Add(GameMode.StarBubbleQuestion, new StarQuestionMode());
        }
        public static ModeRuleRegistry GetInstance()
        {
            if (sgFilter == null)
                sgFilter = new ModeRuleRegistry();

            return sgFilter;
        }
        /// <summary>
        /// 获取判定
        /// </summary>
        /// <param name="gm"></param>
        /// <returns></returns>
        public ModeRuleHandler GetHandler(GameMode gm)
        {
            // Modes not added in Startup, such as StarNormalRandom, leave handler null, and null
            // is returned.
            ModeRuleHandler handler;
            mvs.TryGetValue(gm, out handler);
            return handler;
        }
    }

    internal class StarNormalMode : ModeRuleHandler
    {
        StarNumericalValueConfig mConfig;
        public StarNormalMode()
        {
            mConfig = Config.Item<StarNumericalValueConfig>();
        }

        public override bool OnNoteSpawn(DanceRole g)
        {
            // Every spawned note refills the role's blood to bloodFull from the numeric config.
            g.SetBlood(mConfig.bloodFull);
            return true;
        }

        public override bool CanMiss(DanceRole g)
        {
            return true;
        }

        public override bool CanHit(DanceRole g)
        {
            return true;
        }

        public override bool OnNoteHit(DanceRole g)
        {
            // Only StarPlayer roles drive the room display; any other role goes straight to
            // returning true.
            StarPlayer player = g as StarPlayer;
            if (player != null)
            {
                PlayRoomController room = UIControllerProvider.GetPlayRoom();
                // The combo panel is switched on only when neither it nor the rank panel is
                // showing; the count is refreshed on every hit either way.
                if (!room.IsComboShown() && !room.IsPlayRoomRankShown())
                {
                    room.SetCombo(true);
                }
                room.UpdateCombo(player.combo);

                GameModeRules rules = GameModeRules.GetInstance();
                // The rank panel is refreshed on each hit only in plain mode.
                if (rules.IsPlain())
                {
                    room.UpdatePlayRoomRank();
                }

                NoteProcessor processor = NoteProcessor.GetInstance();
                AerationController controller = processor.EffectController();
                // Explosion handling runs only while the aeration effect is active.
                if (controller.IsStarted())
                {
                    // A zero CurrentJudge ends the running effect: the explosion result is cleared
                    // and the phase drops to -1 before the state is refreshed.
                    if (player.CurrentJudge != 0)
                    {
                        // A nonzero judge refreshes the explosion display only when the controller
                        // ranks the current grade above zero.
                        if (controller.GetSortKey(player.CurrentGrade()) > 0)
                        {
                            room.UpdateExplosion();
                        }
                    }
                    else
                    {               
                        room.SetExplosionResult(false);
                        controller.IsStarted(false);
                        controller.Phase(-1);
                        controller.UpdateAerationState();
                    }
                }
            }
            return true;
        }

        public override float GetSpecCoeff(DanceRole g)
        {
            // Both coefficients come from StarNumericalValueConfig and are shared by every star
            // handler, since none of them overrides these methods.
            return mConfig.specCoeff;
        }

        public override float GetModeCoeff(DanceRole g)
        {
            return mConfig.modeCoeff;
        }
    }

    internal class StarTouchMode : StarNormalMode
    {
        public StarTouchMode()
        {
        }
    }

    internal class StarLoversMode : StarNormalMode
    {
        public StarLoversMode()
        {
        }

        public override bool OnNoteHit(DanceRole g)
        {
            // The full StarNormalMode hit handling runs first; a false result stops here.
            bool handled = base.OnNoteHit(g);
            if (!handled)
            {
                return false;
            }

            StarPlayer player = g as StarPlayer;
            if (player != null)
            {
                // A grade with at least one aeration uses up one MaxStreak, for example 5 becomes
                // 4, and the lover explosion panel, when present, shows the new value.
                if (player.CurrentGrade().AerationCount() > 0)
                {
                    player.MaxStreak(player.MaxStreak() - 1);

                    if (UIPlayRoomLoverExplosion.Instance != null)
                    {
                        UIPlayRoomLoverExplosion.Instance.UpdateSweetTouchNum(player.MaxStreak());
                    }
                }
            }
            return true;
        }
    }

    internal class StarQuestionMode : StarLoversMode
    {
        /// <summary>
        /// Public state for one question round; ResetState restores each field to the initial value
        /// given here, including -1 for selectedIndex and -2 for pendingIndex.
        /// </summary>
        public int answerCount;
        public long lastQuestionId;
        public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.DanceModeQuestion> questionList;
        public Dictionary<int, int> answerByQuestion = new Dictionary<int, int>();
        public int selectedIndex = -1;
        public int correctCount = 0;
        public double timeLimit;
        public long startTime;
        public int comboCount;
        public int pendingIndex = -2;
        public int score;

        public StarQuestionMode()
        {
        }

        public void ResetState()
        {
            answerCount = 0;
            lastQuestionId = 0;
            // New collections are created instead of clearing the old ones, so references taken
            // earlier keep their previous contents.
            questionList = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.DanceModeQuestion>();
            answerByQuestion = new Dictionary<int, int>();
            selectedIndex = -1;
            correctCount = 0;
            timeLimit = 0;
            startTime = 0;
            comboCount = 0;
            pendingIndex = -2;
            score = 0;
        }
    }

    internal class StarTeamMode : StarNormalMode
    {
        public StarTeamMode()
        {
        }        
    }

    /// <summary>
    /// 泡泡
    /// </summary>
    internal class StarBubbleMode : StarNormalMode
    {
        public StarBubbleMode()
        {
        }

        public override bool OnNoteHit(DanceRole g)
        {
            bool handled = base.OnNoteHit(g);
            if (!handled)
            {
                return false;
            }

            StarPlayer player = g as StarPlayer;
            if (player != null)
            {
                // Same streak use as the lovers mode, with a check for a null grade and no panel
                // update.
                if (player.CurrentGrade() != null && player.CurrentGrade().AerationCount() > 0)
                {
                    player.MaxStreak(player.MaxStreak() - 1);
                }
            }
            return true;
        }
    }

    internal class StarBubbleLoversMode : StarBubbleMode
    {
        public StarBubbleLoversMode()
        {
        }
    }

    internal class StarBubbleTeamMode : StarBubbleMode
    {
        public StarBubbleTeamMode()
        {
        }
    }

    internal class VosNormalMode : ModeRuleHandler
    {
        public VosNormalMode()
        {
        }

        public override bool OnNoteSpawn(DanceRole g)
        {
            return true;
        }

        public override bool CanMiss(DanceRole g)
        {
            return true;
        }

        public override bool CanHit(DanceRole g)
        {
            return true;
        }

        public override bool OnNoteHit(DanceRole g)
        {
            // Only the combo display is updated; blood and coefficients stay at their defaults.
            MBVosCombo.UpdateComboNum(g.combo);
            return true;
        }
    }

    internal abstract class JudgeMapper
    {
        protected JudgeMapper()
        {
        }

        /// <summary>
        /// Early and late variants collapse to one type, for example CoolEarly and CoolLate both
        /// give Cool; Miss and any value not listed give Miss.
        /// </summary>
        public static JudgeType ToJudgeType(JudgeGrade g)
        {
            JudgeType result;
            switch (g)
            {
                case JudgeGrade.PerfectEarly:
                case JudgeGrade.PerfectLate:
                    result = JudgeType.Perfect;
                    break;
                case JudgeGrade.CoolEarly:
                case JudgeGrade.CoolLate:
                    result = JudgeType.Cool;
                    break;
                case JudgeGrade.NiceEarly:
                case JudgeGrade.NiceLate:
                    result = JudgeType.Nice;
                    break;
                case JudgeGrade.GoodEarly:
                case JudgeGrade.GoodLate:
                    result = JudgeType.Good;
                    break;
                case JudgeGrade.BadEarly:
                case JudgeGrade.BadLate:
                    result = JudgeType.Bad;
                    break;
                case JudgeGrade.Miss:
                    result = JudgeType.Miss;
                    break;
                default:
                    result = JudgeType.Miss;
                    break;
            }
            return result;
        }        
    }
}
