/*
 * Tracks one player's judging and scoring in the star modes. Initialize must run first. It resets
 * the counters and picks the timing windows and bubble tables by music difficulty. Notes are then
 * judged through one of three paths: ApplyTapJudge grades by panel timing, ApplyNoteJudge grades
 * against timing windows, and JudgeBubbleSpace picks a window row from the current miss chain.
 * Each path updates Score, and all three notify the mode's rule handler. The constructor stores
 * the newest object as the static instance and as the registry owner.
 */
using System.Collections.Generic;
using Activities;
using ActivityControllers;
using App.Layout;
using Gameplay;
using ListItems;
using UnityEngine;

namespace DanceGame {
    //明星恋人游玩信息
    class StarPlayer : DanceRole {
        public int ComboCount;

        private int lastLevelStart;

        private int aerationNumber;

        private bool isBubbleJudge;

        private bool dismissEnabled;

        //游戏模式数值系统配置信息
        private Metadata.StarLoversConfig starLoversConfig = Metadata.Config.Item<Metadata.StarLoversConfig>();

        /// <summary>
        /// Four buckets filled by CountJudge: Perfect, Cool, Nice/Good/Bad together, and Miss or
        /// any other type.
        /// </summary>
        private int[] judgeCountsByGrade = new int[4];

        public StarPlayer(long t, Metadata.Gender g) : base(t, g) {
            instance = this;
            ActorRegistry.GetInstance().Owner = this;
        }

        public override bool Initialize(Metadata.GameMode g) {
            if (!base.Initialize(g)) return false;

            //参数初始化
            base.JudgeStats = new int[11];
            TotalJudgeStats = new int[11];
            ScoreCounters = new int[2];

            base.Score = 0f;
            base.DismissCount = 0;
            // Dismiss charges apply only during the result phase. Their count is the Dismiss buff
            // effect truncated to an int.
            dismissEnabled = RoomState.GetInstance().IsResultPhase();
            if (dismissEnabled) {
                base.DismissCount = (int)BuffManager.GetInstance().GetEffectOfType(Metadata.BuffSetTemplate.Type.Dismiss);
            }
            JudgeIndex = 0;
            ShotCount = 0;
            MissCount = -1;
            coolCharges = -1;
            isBubbleJudge = GameModeRules.GetInstance().IsBubble();
            JudgeHistory = new List<JudgeGrade>();
            base.CurrentJudge = JudgeGrade.None;
            base.LastJudge = JudgeGrade.None;

            base.BubbleScore = 0f;
            BubbleTime = 0f;

            for (int i = 0; i < 4; ++i) judgeCountsByGrade[i] = 0;

            // A missing handler makes Initialize fail after the counters have already been reset.
            // When a handler exists, OnNoteSpawn runs once here.
            ModeRuleHandler tmp = ModeRuleRegistry.GetInstance().GetHandler(g);
            if (tmp == null) return false;
            tmp.OnNoteSpawn(this);

            Metadata.StarModeJudgeConfig2 smjc = Metadata.Config.Item<Metadata.StarModeJudgeConfig2>();
            // The difficulty level is 1-based, so level 3 selects row 2. If the level is out of
            // range, an error is logged and judgeSections keeps whatever value it had before.
            int lv = RoomState.GetInstance().GetDefaultMusicDifficulty();
            if (GameModeRules.GetInstance().IsTouch()) {
                if (lv >= 1 && lv <= smjc.starTouchJudgeSections.Length) {
                    judgeSections = smjc.starTouchJudgeSections[lv - 1];
                } else {
                    DebugLog.Error("starModeJudgeConfig2 starTouchJudgeSections config is wrong!");
                }
            } else {
                if (lv >= 1 && lv <= smjc.starJudgeSections.Length) {
                    judgeSections = smjc.starJudgeSections[lv - 1];
                } else {
                    DebugLog.Error("starModeJudgeConfig2 starJudgeSections config is wrong!");
                }
            }

            if (lv >= 1 && lv <= smjc.bubbleSpaceJudgeSections.Length) {
                JudgeSectionTable = smjc.bubbleSpaceJudgeSections[lv - 1];
            } else {
                DebugLog.Error("starModeJudgeConfig2 bubbleSpaceJudgeSections config is wrong!");
            }

            var sns = Metadata.Config.Item<Metadata.StarNumericalValueConfig>();
            var rates = sns.bubbleAeratinLevelTable;
            // Takes the start value of the last entry in the aeration level table. The next two
            // tables are indexed by level minus one without a range check.
            lastLevelStart = rates[rates.Length - 1].start;
            aerationNumber = sns.bubbleAeratinNumTable[lv - 1];
            tempo = sns.bubbleAeratinVauleIncTable[lv - 1];

            return true;
        }

        /// <summary>
        /// Runs the handler's CanMiss step and reports false only when the mode has no handler.
        /// </summary>
        public override bool Finish() {
            ModeRuleHandler tmp = ModeRuleRegistry.GetInstance().GetHandler(base.Mode);
            if (tmp == null) return false;
            tmp.CanMiss(this);
            return true;
        }

        public override bool IsInputEnabled() {
            return true;
        }

        public override bool IsPauseAllowed() {
            return true;
        }

        public override bool IsSkipAllowed() {
            return true;
        }

        /// <summary>
        /// Clears the per-segment counters, bubble score, combo count and last increment. Score,
        /// judge stats and history are left as they are.
        /// </summary>
        public void ResetState() {
            ScoreCounters[0] = 0;
            ScoreCounters[1] = 0;
            base.BubbleScore = 0f;
            ComboCount = 0;

            AerationIncrement = 0f;
        }

        protected override void BindTargetPlayer() {
            // Dance and PV rooms get no glow ring. The ring is sized by the player's VIP level,
            // and its BPM spawner stays off until SetGlowRing shows it.
            if (RoomState.GetInstance().GetRoomKind() != PlayerRole.dance && RoomState.GetInstance().GetRoomKind() != PlayerRole.pv) {
                var pp = ItemRegistry.GetInstance().FindById(base.PlayerId);
                if (pp != null) {
                    var tp = ItemRegistry.GetInstance().FindById(base.PlayerId);
                    GlowRing = Conductor.Effects.CreateGlowRing(tp.VipLevel());
                    if (null != GlowRing) {
                        GlowRing.GetComponent<tp_BoneLinker>().TargetPlayer = tp;
                        var bpm_obj = GlowRing.GetComponent<MBController_BPM_CreateObject>();
                        bpm_obj.enabled = false;
                    }
                    if ( null != CommonPrefabs.Instance.Target )
                    {
                        CommonPrefabs.Instance.Target.GetComponent<tp_BoneLinker>().TargetPlayer = tp;
                    }
                }
            }
        }

        public void UpdateGlowRing() {
            int vv = -1;
            // Walks the thresholds from the last one down and keeps the first match, which is the
            // highest index whose threshold Combo strictly exceeds. For example, thresholds
            // {10,30,50} and combo 35 give index 1. A combo at or below every threshold hides the
            // ring.
            for (int i = CourseController.GetCourseConfig().dance_glowRing_Particle_ShowComboCount.Length - 1; i >= 0; --i) {
                if (base.Combo > CourseController.GetCourseConfig().dance_glowRing_Particle_ShowComboCount[i] && vv == -1) {
                    vv = i;
                }
            }

            if (-1 !=  vv) {
                SetGlowRing(vv, true);
            } else {
                SetGlowRing(0, false);
            }
        }

        public void SetGlowRing(int index, bool show) {
            // StarNormal and StarTouch use the Frames prefabs, while StarLovers and question modes
            // use Bodies. Any other mode leaves the ring unchanged.
            if (base.Mode == Metadata.GameMode.StarNormal || base.Mode == Metadata.GameMode.StarTouch) {
                SetStarGlowRing(index, show);
            } else if (base.Mode == Metadata.GameMode.StarLovers
                     || GameModeRules.GetInstance().IsQuestion(base.Mode)) {
                SetLoverGlowRing(index, show);
            }
        }

        private void SetStarGlowRing(int index, bool show) {
            if (CommonPrefabs.Instance.Frames != null) {
                ApplyGlowRing(CommonPrefabs.Instance.Frames[index], show);
            }
        }

        private void SetLoverGlowRing(int index, bool show) {
            if (CommonPrefabs.Instance.Bodies != null) {
                ApplyGlowRing(CommonPrefabs.Instance.Bodies[index], show);
            }
        }

        private void ApplyGlowRing(GameObject ov, bool show) {
            if (null == GlowRing) {
                return;
            }

            // The spawner is switched on or off to match show. Target is only cycled off and on
            // when the prefab actually changes. Hiding clears the prefab, so showing the same
            // prefab again counts as a change.
            var pbpp = GlowRing.GetComponent<MBController_BPM_CreateObject>();
            pbpp.enabled = show;
            if (show) {
                if (pbpp.Prefab != ov) {
                    pbpp.Prefab = ov;
                    CommonPrefabs.Instance.Target.SetActiveDeeply(false);
                    CommonPrefabs.Instance.Target.SetActiveDeeply(true);
                }
            } else {
                pbpp.Prefab = null;
            }
        }

        public float ApplyTapJudge(float time, MarkJudgeBase.MarkJudgeAction action) {
            // An Empty action adds Empty to the history without touching stats, combo or score,
            // but the rule handler is still notified.
            if (action == MarkJudgeBase.MarkJudgeAction.Empty) {
                JudgeHistory.Add(JudgeGrade.Empty);
            } else {
                base.CurrentJudge = MBVosPanel.GetVosGrade(time);
                JudgeHistory.Add(base.CurrentJudge);

                //更新统计数据
                if (base.CurrentJudge == JudgeGrade.Perfect) {
                    base.JudgeStats[10]++;
                    base.TotalJudgeStats[10]++;
                } else if (base.CurrentJudge == JudgeGrade.Cool) {
                    base.JudgeStats[8]++;
                    base.TotalJudgeStats[8]++;
                } else if (base.CurrentJudge == JudgeGrade.Nice) {
                    base.JudgeStats[6]++;
                    base.TotalJudgeStats[6]++;
                } else if (base.CurrentJudge == JudgeGrade.Good) {
                    base.JudgeStats[4]++;
                    base.TotalJudgeStats[4]++;
                } else if (base.CurrentJudge == JudgeGrade.Bad) {
                    base.JudgeStats[2]++;
                    base.TotalJudgeStats[2]++;
                } else {
                    base.JudgeStats[0]++;
                    base.TotalJudgeStats[0]++;
                    base.Combo = 0; //断连击
                }

                //检查连击
                if (base.CurrentJudge != JudgeGrade.Miss && base.LastJudge != JudgeGrade.None && base.LastJudge != JudgeGrade.Miss) {
                    base.Combo = base.Combo + 1;
                    if (base.Combo > base.MaxCombo) base.MaxCombo = base.Combo;
                }

                base.LastJudge = base.CurrentJudge;

                // The increment is computed after LastJudge is updated and then added to Score.
                // The calculator therefore sees the new state.
                AerationIncrement = ScoreCalculator.GetScoreCalculator().CalculateBaseScore(this);

                base.Score = base.Score + AerationIncrement;

                UpdateGlowRing();
            }

            ModeRuleHandler tmp = ModeRuleRegistry.GetInstance().GetHandler(base.Mode);
            if (tmp != null) tmp.OnNoteHit(this);

            return base.Score;
        }

        public float ApplyNoteJudge(NoteController.JudgeInfo index) {
            // Steps run in this order: store the note, grade it by timing, maybe convert it with a
            // cool charge, update stats, score it, refresh the UI and ring, apply the blood change
            // (bubble mode skips this), and notify the handler.
            currentGrade = index.Note;
            base.CurrentJudge = JudgeByTiming(index.Time, isBubbleJudge);

            if (dismissEnabled && base.DismissCount > 0) base.CurrentJudge = ApplyCoolCharge(base.CurrentJudge);

            //根据判定更新统计数据
            UpdateJudgeStats();
            // This must follow UpdateJudgeStats, because the combo check there reads the previous
            // grade from LastJudge.
            base.LastJudge = base.CurrentJudge;
            ApplyAerationScore(isBubbleJudge, index);

            PlayRoomController c1 = UIControllerProvider.GetPlayRoom();
            c1.UpdateSelfScore();

            UpdateGlowRing();
            if (!isBubbleJudge) ScoreCalculator.GetScoreCalculator().ApplyBloodChange(this);

            ModeRuleHandler tmp = ModeRuleRegistry.GetInstance().GetHandler(base.Mode);
            if (tmp != null) tmp.OnNoteHit(this);

            return base.Score;
        }

        public JudgeGrade ApplyCoolCharge(JudgeGrade v) {
            // Grades ranked above Miss pass through unchanged. Miss or anything ranked lower uses
            // up one dismiss charge, becomes Cool, and updates the UI.
            if (base.DismissCount <= 0 || v > MusicHelpers.ToJudgementGrade(JudgeType.Miss)) return v;

            JudgeGrade md = MusicHelpers.ToJudgementGrade(JudgeType.Cool);
            base.DismissCount = base.DismissCount - 1;

            PlayRoomController uiPos = UIControllerProvider.GetPlayRoom();
            uiPos.UseSelfDismissBuff();

            return md;
        }

        /// <summary>
        /// Tallies a judge type into judgeCountsByGrade. Any type not listed, including Miss, goes
        /// to the miss bucket.
        /// </summary>
        public void CountJudge(JudgeType v) {
            switch (v) {
            case JudgeType.Perfect:
                judgeCountsByGrade[0] += 1;
                break;

            case JudgeType.Cool:
                judgeCountsByGrade[1] += 1;
                break;

            case JudgeType.Nice:
            case JudgeType.Good:
            case JudgeType.Bad:
                judgeCountsByGrade[2] += 1;
                break;

            case JudgeType.Miss:
                judgeCountsByGrade[3] += 1;
                break;

            default:
                judgeCountsByGrade[3] += 1;
                break;
            }
        }

        //吹气判定计算
        public JudgeType JudgeBubbleSpace(float v) {
            // The window row is the miss chain clamped to the table. With 3 rows and a chain of 5,
            // row 2 is used. BPM-dependent windows are scaled by the note delta time, and the
            // first window that matches wins. If the table is missing or empty, or there is no
            // note processor, the method returns Miss without changing any state.
            JudgeType result = JudgeType.Miss;
            var judgeSections = JudgeSectionTable;
            var bbb = NoteProcessor.GetInstance();
            if (judgeSections == null || judgeSections.Length == 0 || bbb == null) return result;

            currentGrade = null;

            base.CurrentJudge = JudgeGrade.Miss;

            //二重判定计算
            int si = Mathf.Clamp(base.MissChain, 0, judgeSections.Length - 1);
            var sections = judgeSections[si];
            if (sections != null) {
                foreach (var i in sections) {
                    float f = 1f;
                    if (i.isDependOnBpm) f = bbb.NoteDeltaTime();
                    if (v >= i.left * f && v <= i.right * f) {
                        result = i.judge;

                        base.CurrentJudge = MusicHelpers.ToJudgementGrade(result);
                        break;
                    }
                }
            } else {
                DebugLog.Error("sections is null, judgeSections.Length={0}, sectionIndex={1}",
                                      judgeSections.Length, si);
            }

            // Score gets an increment even when nothing matched and the result is Miss.
            AerationIncrement = ScoreCalculator.GetScoreCalculator().CalculateScoreWithMultiplier(this);
            base.Score = base.Score + AerationIncrement;

            DebugLog.Info("CalBubbleSpaceScore " + base.Score);

            // Result stays Miss when no window matched, which extends the miss chain.
            if (result == JudgeType.Miss) {
                base.MissChain = base.MissChain + 1;
            } else {
                base.MissChain = 0;
            }

            ModeRuleHandler tmp = ModeRuleRegistry.GetInstance().GetHandler(base.Mode);
            if (tmp != null) tmp.OnNoteHit(this);

            return result;
        }

        public void ApplyBubbleAeration(int v) {
            // Adds aeration, starts the aeration effect from the current beat, and subtracts the
            // start value of level v's aeration from BubbleTime.
            base.AddAeration(v);

            var timer = NoteProcessor.GetInstance();
            if (timer != null && timer.EffectController() != null) {
                // MaxStreak is overwritten with the return value of StartAeration.
                maxStreak = timer.EffectController().StartAeration(aerationNumber, MusicPlayback.GetCurrent().GetCurrentBeat());
            }

            BubbleTime = BubbleTime - ScoreCalculator.GetScoreCalculator().GetAeratinLevelStart(v);
        }

        //获得某区间的判定记录
        public List<JudgeGrade> TakeJudgeSlice(int v) {
            var records = new List<JudgeGrade>();

            //拷贝数据
            for (int i = JudgeIndex; i <= JudgeIndex + v - 1; ++i) {
                records.Add(JudgeHistory[i]);
            }

            JudgeIndex += v;
            return records;
        }

        /// <summary>
        /// In bubble mode only the last window counts, and a hit there is always Perfect. Otherwise
        /// the first window containing the scaled time decides the grade. No match gives Miss.
        /// </summary>
        private JudgeGrade JudgeByTiming(float v, bool lastOnly) {
            JudgeGrade code = JudgeGrade.Miss;

            //检查bpm相关
            var tm = NoteProcessor.GetInstance();

            //气泡空间，则使用最后一个判定区间
            if (lastOnly) {
                var section = judgeSections[judgeSections.Length - 1];

                float d = 1f;
                if (section.isDependOnBpm) d = tm.NoteDeltaTime();

                if (v >= section.left * d && v <= section.right * d) {
                    code = MusicHelpers.ToJudgementGrade(JudgeType.Perfect);
                }
                return code;
            }

            foreach (var i in judgeSections) {
                float d = 1f;
                if (i.isDependOnBpm) d = tm.NoteDeltaTime();

                if (v >= i.left * d && v <= i.right * d) {
                    var j = i.judge;
                    code = MusicHelpers.ToJudgementGrade(j);
                    break;
                }
            }

            return code;
        }

        private void UpdateJudgeStats() {
            if (base.CurrentJudge == JudgeGrade.Perfect) {
                base.JudgeStats[10]++;
                base.TotalJudgeStats[10]++;
            } else if (base.CurrentJudge == JudgeGrade.Cool) {
                base.JudgeStats[8]++;
                base.TotalJudgeStats[8]++;
            } else if (base.CurrentJudge == JudgeGrade.Nice) {
                base.JudgeStats[6]++;
                base.TotalJudgeStats[6]++;
            } else if (base.CurrentJudge == JudgeGrade.Good) {
                base.JudgeStats[4]++;
                base.TotalJudgeStats[4]++;
            } else if (base.CurrentJudge == JudgeGrade.Bad) {
                base.JudgeStats[2]++;
                base.TotalJudgeStats[2]++;
            } else {
                base.JudgeStats[0]++;
                base.TotalJudgeStats[0]++;
                base.Combo = 0; //断连击
            }

            //检查连击
            if (base.CurrentJudge != JudgeGrade.Miss && base.LastJudge != JudgeGrade.None && base.LastJudge != JudgeGrade.Miss) {
                base.Combo = base.Combo + 1;
                if (base.Combo > base.MaxCombo) base.MaxCombo = base.Combo;
            }
        }

        private void ApplyAerationScore(bool v, NoteController.JudgeInfo j) {
            // In bubble mode only BubbleScore grows, by the note score times the aeration rate.
            // Otherwise Score gains the note total, the amplified bonus, and the difficulty's
            // heart amplify. The heart amplify is added only for a non-Miss note that carries
            // aeration while maxStreak is positive.
            if (v) {
                float add = ScoreCalculator.GetScoreCalculator().CalculateNoteScoreChecked(j) * ScoreCalculator.GetScoreCalculator().GetAeratinRate(this);
                base.BubbleScore = base.BubbleScore + add;
            } else {
                AerationIncrement = ScoreCalculator.GetScoreCalculator().CalculateNoteTotalScore(j);
                aerationBonus = ScoreCalculator.GetScoreCalculator().GetAeratinAmplifiedScore(this);
                float md = 0f;
                if (currentGrade.AerationCount() > 0 && maxStreak > 0 && base.CurrentJudge != JudgeGrade.Miss) {
                    md = starLoversConfig.heartInfos[RoomState.GetInstance().GetDefaultMusicDifficulty() - 1].aerationAmplify;
                }

                //吐气加分==判定加分+连击加分+爱恋值吐气加分+爱恋值爆点加分
                base.Score = base.Score + AerationIncrement + aerationBonus + md;
            }
        }

        /// <summary>
        /// Holds the last amount added to Score by the tap or bubble path. The note path instead
        /// sets it to the note's total score before the bonus is added.
        /// </summary>
        public float AerationIncrement {
            get;
            private set;
        }

        private float aerationBonus;

        public float AerationBonus() {
            return aerationBonus;
        }

        public int JudgeCounts {
            get;
            private set;
        }

        //判定记录
        public List<JudgeGrade> JudgeHistory {
            get;
            private set;
        }

        public int JudgeIndex {
            get;
            private set;
        }

        private SeededRandom aeration;

        /// <summary>
        /// The new modifier hides the base member of the same name, so calls made through a
        /// DanceRole reference do not reach this getter.
        /// </summary>
        public new SeededRandom Aeration() {
            return aeration;
        }

        public void Aeration(SeededRandom value) {
            aeration = value;
        }

        public int ShotCount {
            get;
            set;
        }

        /// <summary>
        /// Initialize sets this to -1. The same goes for coolCharges.
        /// </summary>
        public int MissCount {
            get;
            set;
        }

        private int coolCharges;

        public int CoolCharges() {
            return coolCharges;
        }

        public void CoolCharges(int value) {
            coolCharges = value;
        }

        /// <summary>
        /// Holds the note being judged. It is set by ApplyNoteJudge, cleared by JudgeBubbleSpace,
        /// and read by the non-bubble scoring path.
        /// </summary>
        private AerationNote currentGrade;

        public AerationNote CurrentGrade() {
            return currentGrade;
        }

        //判定区间
        private Metadata.JudgeSection[] judgeSections;

        public Metadata.JudgeSection[] JudgeSections() {
            return judgeSections;
        }

        /// <summary>
        /// Window rows for the bubble space, one per miss-chain step, chosen by the music
        /// difficulty.
        /// </summary>
        public Metadata.JudgeSection[][] JudgeSectionTable {
            get;
            private set;
        }

        public short StreakCount {
            get;
            set;
        }

        /// <summary>
        /// Set from StartAeration's return value or through the setter. A positive value enables
        /// the heart amplify bonus.
        /// </summary>
        private int maxStreak;

        public int MaxStreak() {
            return maxStreak;
        }

        public void MaxStreak(int value) {
            maxStreak = value;
        }

        public int[] ScoreCounters {
            get;
            protected set;
        }

        public float BubbleTime {
            get;
            protected set;
        }

        private float tempo;

        public float Tempo() {
            return tempo;
        }

        public int[] JudgeCountsByGrade() {
            return judgeCountsByGrade;
        }

        /// <summary>
        /// Overwritten by each constructor call, so the most recently built player is returned.
        /// </summary>
        private static StarPlayer instance;

        public static StarPlayer Instance() {
            return instance;
        }
    }
}
