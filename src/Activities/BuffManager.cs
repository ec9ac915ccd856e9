/*
 * Loads buff set templates once into lookups by card id, by display name and by set type, then
 * tracks a chosen card id per set type together with running cost and bonus totals, notifying
 * listeners whenever a selection changes. A single shared BuffManager is created by
 * EnsureInstance, and GetInstance returns null until that has run. Either Refresh or ResetLevels
 * must fill the per-type table before SetCardLevel or SetCardLevels can change anything.
 * ChapterGradeEvaluator reads per-player results from static accumulators keyed by data type and
 * checks them against a subchapter's grade conditions. The remaining types are a one-pass
 * enumerable adapter and a plain record of one play.
 */
namespace Activities {
    using Gameplay;
    using App.Layout;
    using Metadata;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Shared registry of buff cards and the per-type card choices; the template lookups are built
    /// once in the private constructor and are not rebuilt by Refresh or ResetLevels.
    /// </summary>
    public class BuffManager
    {
        /// <summary>
        /// Holds one BuffSetEntry per set type, including the Hide type that GetBuffTypes filters
        /// out.
        /// </summary>
        private BuffManager.BuffSetRegistry registry;
        private List<int> cardIds = new List<int>();
        /// <summary>
        /// Set by SetSelectedCard without any range check, or by SelectCard only when it lies
        /// within 0..maxCardCount.
        /// </summary>
        private int selectedCard;
        /// <summary>
        /// Read from StarCraftConfig.max_buffcar at the end of LoadTemplates.
        /// </summary>
        private int maxCardCount;
        /// <summary>
        /// Running sums of card_consume and card_bonus, kept in step with levelsByType by
        /// SetCardLevel and SetCardLevels.
        /// </summary>
        private int totalCost;
        private int totalBonus;
        private static BuffManager instance;
        private CardLevelChangedHandler valueChangedHandlers;
        private CardLevelChangedHandler selectionChangedHandlers;
        /// <summary>
        /// While true, Raise drops notifications; they are not queued or replayed after unlocking.
        /// </summary>
        private bool isLocked;
        private Dictionary<BuffSetTemplate.Type, List<string>> cardNamesByType = new Dictionary<BuffSetTemplate.Type, List<string>>();
        /// <summary>
        /// Maps each set type to a chosen card id (called a level here); GetLevelOfType returns -1
        /// for a type with no entry.
        /// </summary>
        private Dictionary<BuffSetTemplate.Type, int> levelsByType = new Dictionary<BuffSetTemplate.Type, int>();
        private Dictionary<int, CardEntry> entriesById = new Dictionary<int, CardEntry>();
        /// <summary>
        /// Keyed by display name, so a card whose name repeats is found only under its space-padded
        /// name.
        /// </summary>
        private Dictionary<string, int> idsByName = new Dictionary<string, int>();

        private BuffManager()
        {
            this.LoadTemplates();
        }

        /// <summary>
        /// Synchronized locks on this instance, so adding and removing delegates from different
        /// threads do not lose each other's changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void AddValueChangedListener(CardLevelChangedHandler q)
        {
            this.valueChangedHandlers += q;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void RemoveValueChangedListener(CardLevelChangedHandler q)
        {
            this.valueChangedHandlers -= q;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void AddSelectionChangedListener(CardLevelChangedHandler q)
        {
            this.selectionChangedHandlers += q;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void RemoveSelectionChangedListener(CardLevelChangedHandler q)
        {
            this.selectionChangedHandlers -= q;
        }

        public static BuffManager GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Returns the list itself, so changes made by a caller are seen by every later caller.
        /// </summary>
        public List<int> GetCardIds()
        {
            return this.cardIds;
        }

        public bool IsLocked()
        {
            return this.isLocked;
        }

        public void SetIsLocked(bool q)
        {
            this.isLocked = q;
        }

        /// <summary>
        /// Creates the singleton on first call only; later calls keep the existing instance and its
        /// loaded templates.
        /// </summary>
        public static void EnsureInstance()
        {
            if (instance == null)
            {
                instance = new BuffManager();
            }
        }

        /// <summary>
        /// Every call in this class passes 0 as the value, so handlers learn that something changed
        /// but not what.
        /// </summary>
        private void Raise(CardLevelChangedHandler q, int r)
        {
            if ((q != null) && !this.IsLocked())
            {
                q(r);
            }
        }

        private void Raise(CardSelectionChangedHandler q, int r, object s)
        {
            if ((q != null) && !this.IsLocked())
            {
                q(r, s);
            }
        }

        /// <summary>
        /// Unlike SelectCard, this stores any value and notifies value-changed listeners.
        /// </summary>
        public void SetSelectedCard(int q)
        {
            this.selectedCard = q;
            this.Raise(this.valueChangedHandlers, 0);
        }

        /// <summary>
        /// Accepts values from 0 to maxCardCount inclusive and silently ignores others; no listener
        /// is notified.
        /// </summary>
        public void SelectCard(int q)
        {
            if ((q > this.maxCardCount) || (q < 0))
            {
                return;
            }
            this.selectedCard = q;
        }

        /// <summary>
        /// Swaps the card chosen for a type and moves the totals from the old card to the new one.
        /// It does nothing if any type already holds card q, or if type r has no entry yet.
        /// Example: levelsByType holds Speed 10, card 10 costs 5 and card 12 costs 8, totalCost is
        /// 5; SetCardLevel(12, Speed) subtracts 5, adds 8, leaves totalCost at 8 and raises the
        /// selection event.
        /// </summary>
        public void SetCardLevel(int q, BuffSetTemplate.Type r)
        {
            int num;
            if (this.levelsByType.ContainsValue(q))
            {
                return;
            }
            if (!this.levelsByType.TryGetValue(r, out num))
            {
                return;
            }
            BuffManager manager = GetInstance();
            this.totalCost -= manager.GetCardCost(num);
            this.totalBonus -= manager.GetCardBonus(num);
            // Remove then Add replaces the value; Add alone would throw because the key is still
            // present.
            this.levelsByType.Remove(r);
            this.levelsByType.Add(r, q);
            this.totalCost += manager.GetCardCost(q);
            this.totalBonus += manager.GetCardBonus(q);
            this.Raise(this.selectionChangedHandlers, 0);
        }

        /// <summary>
        /// Applies the same rules as SetCardLevel to each pair, skipping pairs that would fail
        /// there, and raises a single selection event at the end even if every pair was skipped.
        /// </summary>
        public void SetCardLevels(Dictionary<BuffSetTemplate.Type, int> q)
        {
            foreach (KeyValuePair<BuffSetTemplate.Type, int> pair in q)
            {
                int num2;
                int key = pair.Value;
                BuffSetTemplate.Type index = pair.Key;
                // The duplicate check uses the table as updated by earlier pairs of the same call,
                // so two pairs naming one card leave only the first applied.
                if (this.levelsByType.ContainsValue(key) || !this.levelsByType.TryGetValue(index, out num2))
                {
                    continue;
                }
                BuffManager manager = GetInstance();
                this.totalCost -= manager.GetCardCost(num2);
                this.totalBonus -= manager.GetCardBonus(num2);
                this.levelsByType.Remove(index);
                this.levelsByType.Add(index, key);
                this.totalCost += manager.GetCardCost(key);
                this.totalBonus += manager.GetCardBonus(key);
            }
            this.Raise(this.selectionChangedHandlers, 0);
        }

        public int GetTotalBonus()
        {
            return this.totalBonus;
        }

        public int GetSelectedCard()
        {
            return this.selectedCard;
        }

        /// <summary>
        /// Unknown card ids give 0 bonus and 0 cost in GetCardCost, but an effect of 1 in
        /// GetCardEffect.
        /// </summary>
        public int GetCardBonus(int q)
        {
            CardEntry entry = this.GetCardEntry(q);
            return ((entry != null) ? entry.Card.card_bonus : 0);
        }

        public float GetCardEffect(int q)
        {
            CardEntry entry = this.GetCardEntry(q);
            return ((entry != null) ? entry.Card.car_effect : 1f);
        }

        /// <summary>
        /// Substitutes totalCost for the %buffcost% placeholder, so with a total of 8 the
        /// placeholder becomes "8"; returns an empty string when the config item is absent.
        /// </summary>
        public string GetBuffCostHint()
        {
            StarCraftConfig config = Config.Item<StarCraftConfig>();
            if (config == null)
            {
                return string.Empty;
            }
            return config.buff_cost_hint.Replace("%buffcost%", this.totalCost.ToString());
        }

        public int GetCardCost(int q)
        {
            CardEntry entry = this.GetCardEntry(q);
            return ((entry != null) ? entry.Card.card_consume : 0);
        }

        public int GetMaxCardCount()
        {
            return this.maxCardCount;
        }

        /// <summary>
        /// A new wrapper is built per call, so each call can be enumerated once; repeated loops
        /// need repeated calls.
        /// </summary>
        public IEnumerable<BuffSetTemplate.Type> GetBuffTypes()
        {
            return new EnumerableWrapper<BuffSetTemplate.Type>(this.EnumerateBuffTypes());
        }

        private IEnumerator<BuffSetTemplate.Type> EnumerateBuffTypes()
        {
            foreach (BuffSetTemplate.Type type in this.registry.entriesByType.Keys)
            {
                if (type != BuffSetTemplate.Type.Hide)
                {
                    yield return type;
                }
            }
        }

        public int GetLevelOfType(BuffSetTemplate.Type q)
        {
            int num;
            if (this.levelsByType.TryGetValue(q, out num))
            {
                return num;
            }
            return -1;
        }

        /// <summary>
        /// A card id above 0 that resolves to an entry yields its car_effect; otherwise Speed falls
        /// back to 1, a neutral multiplier, and every other type to 0.
        /// </summary>
        public float GetEffectOfType(BuffSetTemplate.Type q)
        {
            int num = this.GetLevelOfType(q);
            if (num > 0)
            {
                CardEntry entry = this.GetCardEntry(num);
                if (entry != null)
                {
                    return entry.Card.car_effect;
                }
            }
            return ((q == BuffSetTemplate.Type.Speed) ? 1f : 0f);
        }

        /// <summary>
        /// Points each visible type back at its set's first card id and zeroes both totals without
        /// adding that card's cost or bonus, then notifies selection listeners.
        /// </summary>
        public void ResetLevels()
        {
            this.levelsByType.Clear();
            foreach (BuffSetTemplate.Type type in this.GetBuffTypes())
            {
                this.levelsByType.Add(type, this.GetCardIdOfType(type));
            }
            this.totalCost = 0;
            this.totalBonus = 0;
            this.Raise(this.selectionChangedHandlers, 0);
        }

        public string GetCardNameOfType(BuffSetTemplate.Type q)
        {
            BuffSetEntry setEntry = this.GetEntryOfType(q);
            if (setEntry != null)
            {
                return GetInstance().GetCardDisplayName(setEntry.firstCardId);
            }
            return null;
        }

        /// <summary>
        /// Returns -1 for an unknown type; a known type whose set has no cards returns
        /// firstCardId's default of 0.
        /// </summary>
        public int GetCardIdOfType(BuffSetTemplate.Type q)
        {
            BuffSetEntry setEntry = this.GetEntryOfType(q);
            if (setEntry != null)
            {
                return setEntry.firstCardId;
            }
            return -1;
        }

        /// <summary>
        /// An unknown card id reports Normal, which cannot be told apart from a card really in the
        /// Normal set.
        /// </summary>
        public BuffSetTemplate.Type GetTypeOfCard(int q)
        {
            BuffSetEntry setEntry = this.GetSetOfCard(q);
            if (setEntry != null)
            {
                return setEntry.Template.type;
            }
            return BuffSetTemplate.Type.Normal;
        }

        public string GetCardDisplayName(int q)
        {
            CardEntry entry = this.entriesById.Get<int, CardEntry>(q);
            if (entry != null)
            {
                return entry.displayName;
            }
            return null;
        }

        /// <summary>
        /// Looks the name up among display names, so a repeated name must carry its padding spaces
        /// to find the later card.
        /// </summary>
        public BuffCardTemplate FindCard(string q)
        {
            int num = GetInstance().GetCardIdByName(q);
            if (num < 0)
            {
                return null;
            }
            return GetInstance().GetCard(num);
        }

        public int GetCardIdByName(string q)
        {
            int num = -1;
            if (this.idsByName.TryGetValue(q, out num))
            {
                return num;
            }
            return -1;
        }

        public BuffCardTemplate GetCard(int q)
        {
            CardEntry entry = null;
            if (this.entriesById.TryGetValue(q, out entry))
            {
                return entry.Card;
            }
            return null;
        }

        public BuffSetTemplate GetBuffSet(BuffSetTemplate.Type q)
        {
            BuffSetEntry setEntry = this.GetEntryOfType(q);
            if (setEntry != null)
            {
                return setEntry.Template;
            }
            return null;
        }

        internal BuffManager.BuffSetRegistry GetRegistry()
        {
            return this.registry;
        }

        internal BuffManager.BuffSetEntry GetSetOfCard(int q)
        {
            CardEntry entry = null;
            if (this.entriesById.TryGetValue(q, out entry))
            {
                return entry.set;
            }
            return null;
        }

        internal BuffManager.BuffSetEntry GetEntryOfType(BuffSetTemplate.Type q)
        {
            BuffSetEntry setEntry = null;
            if (this.registry.entriesByType.TryGetValue(q, out setEntry))
            {
                return setEntry;
            }
            return null;
        }

        internal BuffManager.CardEntry GetCardEntry(int q)
        {
            CardEntry entry = null;
            if (this.entriesById.TryGetValue(q, out entry))
            {
                return entry;
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the name lists and chosen card ids for visible types whose set has at least one
        /// card, skipping empty sets, and zeroes the totals. Unlike ResetLevels, it raises no
        /// event.
        /// </summary>
        public void Refresh()
        {
            this.cardNamesByType.Clear();
            this.levelsByType.Clear();
            foreach (BuffSetTemplate.Type type in GetInstance().GetBuffTypes())
            {
                BuffSetTemplate template = GetInstance().GetBuffSet(type);
                int num = GetInstance().GetCardIdOfType(type);
                if (template.cards.Length > 0)
                {
                    List<string> list = new List<string>();
                    for (int i = 0; i < template.cards.Length; i++)
                    {
                        BuffCardTemplate template2 = template.cards[i];
                        list.Add(template2.name);
                    }
                    this.cardNamesByType.Add(type, list);
                    this.levelsByType.Add(type, num);
                }
            }
            this.totalCost = 0;
            this.totalBonus = 0;
        }

        /// <summary>
        /// Builds every lookup from the BuffSetTemplate items, linking each card entry to its set
        /// and each set to the registry. Dictionary.Add throws if two cards share an id or two sets
        /// share a type.
        /// </summary>
        private void LoadTemplates()
        {
            this.entriesById.Clear();
            this.idsByName.Clear();
            this.registry = new BuffSetRegistry {
                entriesByType = new Dictionary<BuffSetTemplate.Type, BuffSetEntry>()
            };
            foreach (BuffSetTemplate template in Template.Items<BuffSetTemplate>())
            {
                BuffSetEntry setEntry = new BuffSetEntry();
                setEntry.id = template.id;
                setEntry.registry = this.registry;
                setEntry.Template = template;
                setEntry.cards = new List<BuffManager.CardEntry>();
                if (template.cards.Length > 0)
                {
                    for (int i = 0; i < template.cards.Length; i++)
                    {
                        CardEntry entry = new CardEntry();
                        entry.index = i;
                        entry.set = setEntry;
                        entry.Card = template.cards[i];
                        entry.displayName = template.cards[i].name;
                        entry.isEnabled = true;
                        // A repeated card name is logged and made unique by appending spaces until
                        // it is free; two cards named Shield become "Shield" and "Shield ".
                        if (this.idsByName.ContainsKey(entry.Card.name))
                        {
                            DebugLog.Warning("*****Key : {0}  has exist.******", new object[] { entry.Card.name });
                            entry.hasDuplicateName = true;
                            while (this.idsByName.ContainsKey(entry.displayName))
                            {
                                entry.displayName = entry.displayName + " ";
                            }
                        }
                        this.entriesById.Add(entry.Card.id, entry);
                        this.idsByName.Add(entry.displayName, entry.Card.id);
                        setEntry.cards.Add(entry);
                    }
                    // firstCardId is set only when the set has cards, which is why an empty set
                    // reports 0 here.
                    setEntry.firstCardId = template.cards[0].id;
                }
                this.registry.entriesByType.Add(setEntry.Template.type, setEntry);
            }
            StarCraftConfig config = Config.Item<StarCraftConfig>();
            this.maxCardCount = config.max_buffcar;
        }

        /// <summary>
        /// Both getters return the live dictionaries, so edits made through them skip the cost and
        /// bonus bookkeeping done by SetCardLevel.
        /// </summary>
        public Dictionary<BuffSetTemplate.Type, List<string>> GetCardNamesByType()
        {
            return this.cardNamesByType;
        }

        public Dictionary<BuffSetTemplate.Type, int> GetLevelsByType()
        {
            return this.levelsByType;
        }

        /// <summary>
        /// Per-card record linking the template card to its owning set, its position in that set
        /// and its possibly padded display name.
        /// </summary>
        internal class CardEntry
        {
            public BuffCardTemplate Card;
            public BuffManager.BuffSetEntry set;
            public int index;
            public bool hasDuplicateName;
            public string displayName;
            public bool isEnabled;

            public void Reset()
            {
            }
        }

        /// <summary>
        /// Per-set record holding its template, the shared registry and its card entries in
        /// template order.
        /// </summary>
        internal class BuffSetEntry
        {
            public BuffSetTemplate Template;
            public BuffManager.BuffSetRegistry registry;
            public int id;
            public int firstCardId;
            public List<BuffManager.CardEntry> cards;

            public void ResetCards()
            {
                foreach (BuffManager.CardEntry entry in this.cards)
                {
                    entry.Reset();
                }
            }
        }

        internal class BuffSetRegistry
        {
            public Dictionary<BuffSetTemplate.Type, BuffManager.BuffSetEntry> entriesByType;

            public void ResetAll()
            {
                foreach (BuffManager.BuffSetEntry setEntry in this.entriesByType.Values)
                {
                    setEntry.ResetCards();
                }
            }
        }

        public delegate void CardLevelChangedHandler(int value);

        public delegate void CardSelectionChangedHandler(int value, object data);
    }

    /// <summary>
    /// Grades one subchapter against shared, static accumulators, so values recorded before Create
    /// are seen by every evaluator until they are reset.
    /// </summary>
    public class ChapterGradeEvaluator
    {
        private SubChapterTemplate template;
        private int grade;
        private static Dictionary<ChapterGradeCondition.DataType, IDataAccumulator> accumulators = new Dictionary<ChapterGradeCondition.DataType, IDataAccumulator>();

        /// <summary>
        /// The same integer is stored as the grade and used as the key for the subchapter template.
        /// </summary>
        private ChapterGradeEvaluator(int h)
        {
            this.SetGrade(h);
            this.template = StageManager.GetInstance().GetSubChapterTemplate(h);
        }

        /// <summary>
        /// Each listed data type gets a fresh FilterableAccumulator; any other type gets null.
        /// </summary>
        private IDataAccumulator CreateAccumulator(ChapterGradeCondition.DataType h)
        {
            switch (h)
            {
                case ChapterGradeCondition.DataType.Score:
                    return new FilterableAccumulator();

                case ChapterGradeCondition.DataType.GoodNum:
                    return new FilterableAccumulator();

                case ChapterGradeCondition.DataType.PerfectNum:
                    return new FilterableAccumulator();

                case ChapterGradeCondition.DataType.MissNum:
                    return new FilterableAccumulator();

                case ChapterGradeCondition.DataType.CoolNum:
                    return new FilterableAccumulator();

                case ChapterGradeCondition.DataType.ComboNum:
                    return new FilterableAccumulator();

                case ChapterGradeCondition.DataType.Accuracy:
                    return new FilterableAccumulator();
            }
            return null;
        }

        /// <summary>
        /// Adds to a player's running value for the data type; data types with no registered
        /// accumulator are ignored, as in ReplaceValue and ResetAccumulator.
        /// </summary>
        public static void RecordValue(double h, long i, ChapterGradeCondition.DataType m)
        {
            IDataAccumulator accumulator;
            if (accumulators.TryGetValue(m, out accumulator))
            {
                accumulator.Add(h, i);
            }
        }

        public static void ReplaceValue(double h, long i, ChapterGradeCondition.DataType m)
        {
            IDataAccumulator accumulator;
            if (accumulators.TryGetValue(m, out accumulator))
            {
                accumulator.Set(h, i);
            }
        }

        public static void ResetAccumulator(ChapterGradeCondition.DataType h)
        {
            IDataAccumulator accumulator;
            if (accumulators.TryGetValue(h, out accumulator))
            {
                accumulator.Reset();
            }
        }

        public static ChapterGradeEvaluator Create(int h)
        {
            ChapterGradeEvaluator evaluator = new ChapterGradeEvaluator(h);
            return evaluator;
        }

        /// <summary>
        /// Checks grades from the last index down and returns the 1-based position of the first one
        /// whose conditions all hold, with 0 when none do or no template exists. A grade with no
        /// conditions counts as met. Example: with three grades where index 2 fails and index 1
        /// passes, the result is 2.
        /// </summary>
        public int CalculateGrade()
        {
            if ((this.template == null) || (this.template.grades == null))
            {
                return 0;
            }
            for (int i = this.template.grades.Length - 1; i >= 0; i--)
            {
                bool flag = true;
                if ((this.template.grades[i].conditions == null) || (this.template.grades[i].conditions.Length == 0))
                {
                    return (i + 1);
                }
                for (int j = 0; j < this.template.grades[i].conditions.Length; j++)
                {
                    if (!this.IsConditionMet(this.template.grades[i].conditions[j]))
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag)
                {
                    return (i + 1);
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads the accumulator through the condition's filter and compares it with para1; a
        /// missing accumulator or an unknown operator fails the condition.
        /// </summary>
        private bool IsConditionMet(ChapterGradeCondition h)
        {
            IDataAccumulator accumulator = null;
            if (!accumulators.TryGetValue(h.data_type, out accumulator))
            {
                return false;
            }
            double num = accumulator.GetValue(h.data_filter);
            switch (h.condition)
            {
                case ChapterGradeCondition.Condition.Equal:
                    // Doubles are compared exactly, so averages with fractional parts rarely equal
                    // a whole-number threshold.
                    return (num == h.para1);

                case ChapterGradeCondition.Condition.LessEqual:
                    return (num <= h.para1);

                case ChapterGradeCondition.Condition.Less:
                    return (num < h.para1);

                case ChapterGradeCondition.Condition.LargeEqual:
                    return (num >= h.para1);

                case ChapterGradeCondition.Condition.Large:
                    return (num > h.para1);
            }
            return false;
        }

        public int GetGrade()
        {
            return this.grade;
        }

        private void SetGrade(int h)
        {
            this.grade = h;
        }

        /// <summary>
        /// Keeps one running value per id plus a total over all ids; count is the number of
        /// distinct ids, not the number of Add calls.
        /// </summary>
        private class FilterableAccumulator : IDataAccumulator
        {
            private Dictionary<long, double> valuesById = new Dictionary<long, double>();
            private double total;
            private int count;

            /// <summary>
            /// Returns 0 for every filter while nothing is recorded. Example: Add(100, 1), Add(50,
            /// 1) and Add(30, 2) leave {1: 150, 2: 30}, total 180 and count 2, so AddUp gives 180,
            /// Average 90, Lowest 30 and Highest 150.
            /// </summary>
            public double GetValue(ChapterGradeCondition.DataFilter h)
            {
                if (this.count == 0)
                {
                    return 0.0;
                }
                switch (h)
                {
                    case ChapterGradeCondition.DataFilter.Single:
                        // Single reads only the local player's id and gives 0 when that player has
                        // no value.
                        if (this.valuesById.ContainsKey(LocalPlayer.GetInstance().GetId()))
                        {
                            return this.valuesById[LocalPlayer.GetInstance().GetId()];
                        }
                        return 0.0;

                    case ChapterGradeCondition.DataFilter.AddUp:
                        return this.total;

                    case ChapterGradeCondition.DataFilter.Average:
                        return (this.total / this.count);

                    case ChapterGradeCondition.DataFilter.Lowest:
                    {
                        double num = double.MaxValue;
                        foreach (KeyValuePair<long, double> pair in this.valuesById)
                        {
                            if (pair.Value < num)
                            {
                                num = pair.Value;
                            }
                        }
                        return num;
                    }
                    case ChapterGradeCondition.DataFilter.Highest:
                    {
                        double num3 = double.MinValue;
                        foreach (KeyValuePair<long, double> pair in this.valuesById)
                        {
                            if (pair.Value > num3)
                            {
                                num3 = pair.Value;
                            }
                        }
                        return num3;
                    }
                }
                return 0.0;
            }

            public void Reset()
            {
                this.valuesById.Clear();
                this.count = 0;
                this.total = 0.0;
            }

            public void Add(double h, long i)
            {
                if (this.valuesById.ContainsKey(i))
                {
                    this.valuesById[i] = this.valuesById[i] + h;
                }
                else
                {
                    this.valuesById.Add(i, h);
                    this.count++;
                }
                this.total += h;
            }

            /// <summary>
            /// Replaces an id's value and corrects the total; from the example above, Set(20, 1)
            /// gives total 180 - 150 + 20 = 50.
            /// </summary>
            public void Set(double h, long i)
            {
                if (this.valuesById.ContainsKey(i))
                {
                    this.total -= this.valuesById[i];
                    this.valuesById[i] = h;
                }
                else
                {
                    this.valuesById.Add(i, h);
                    this.count++;
                }
                this.total += h;
            }
        }

        private interface IDataAccumulator
        {
            double GetValue(ChapterGradeCondition.DataFilter h);
            void Reset();
            void Add(double h, long i);
            void Set(double h, long i);
        }
    }

    /// <summary>
    /// Both GetEnumerator forms return the one enumerator passed in, so the sequence can be walked
    /// only once per wrapper.
    /// </summary>
    public class EnumerableWrapper<T> : IEnumerable, IEnumerable<T>
    {
        private IEnumerator<T> enumerator;

        public EnumerableWrapper(IEnumerator<T> h)
        {
            this.enumerator = h;
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return this.enumerator;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.enumerator;
        }
    }

    /// <summary>
    /// Plain data record for one play, with identity fields, user flags and result counts; it has
    /// no behaviour of its own.
    /// </summary>
    public class PlayRecord
    {
        public int Id;
        public string Title;
        public string Artist;
        public bool isFavorite;
        public string sourcePath;
        public string description;
        public GameMode mode;
        public string tag;
        public float rating;
        public int score;
        public int maxCombo;
        public int goodCount;
        public int missCount;
        public int rank;
    }
}
