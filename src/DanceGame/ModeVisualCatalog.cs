/*
 * Looks up the display name, cover and sprite for each game mode, and resolves a mode back from
 * its display name. The private constructor reads ModeVisualConfig and fills four static sorted
 * lists: names first, then a reverse name index built from them, then covers and sprites. The
 * three getters return an empty string for a mode with no entry, and the reverse lookup passes
 * StarNormal as its fallback. One instance is created lazily through Instance, which also keeps
 * the static lists from being filled twice.
 */
using System.Collections.Generic;

namespace DanceGame
{
    using Metadata;
    internal class ModeVisualCatalog
    {
        /// <summary>
        /// Keyed by GameMode, so enumeration follows the enum's order.
        /// </summary>
        private static readonly SortedList<GameMode, string> lists = new SortedList<GameMode, string>();
        /// <summary>
        /// Reverse of lists, display name to mode; filled only by BuildNameIndex.
        /// </summary>
        private static readonly SortedList<string, GameMode> espl = new SortedList<string, GameMode>();
        private static readonly SortedList<GameMode, string> covers = new SortedList<GameMode, string>();
        private static readonly SortedList<GameMode, string> sprites = new SortedList<GameMode, string>();

        private static ModeVisualCatalog sgInstance = null;

        private ModeVisualConfig mConfigs;

        private ModeVisualCatalog()
        {
            if (mConfigs == null)
            {
                mConfigs = Config.Item<ModeVisualConfig>();
            }
            // Order matters: BuildNameIndex reads lists, so LoadNames must run before it.
            LoadNames();
            BuildNameIndex();
            LoadCovers();
            LoadSprites();
        }
        private void LoadNames()
        {
            // The same fourteen modes are added here, in LoadCovers and in LoadSprites, so a mode
            // added to one list needs the other two as well for all three getters to return a
            // value.
            lists.Add(GameMode.StarNormal, mConfigs.star.name);
            lists.Add(GameMode.VOSNormal4Key, mConfigs.vos.name);
            lists.Add(GameMode.StarLovers, mConfigs.starLovers.name);
            lists.Add(GameMode.StarTeam, mConfigs.starTeam.name);
            lists.Add(GameMode.StarBubble, mConfigs.starBubble.name);
            lists.Add(GameMode.StarBubbleLovers, mConfigs.starBubbleLovers.name);
            lists.Add(GameMode.StarBubbleTeam, mConfigs.starBubbleTeam.name);
            lists.Add(GameMode.StarTouch, mConfigs.starTouch.name);
            lists.Add(GameMode.StarTouchLovers, mConfigs.starTouchLovers.name);

            lists.Add(GameMode.StarNormalRandom,        mConfigs.starNormalRandom.name);
            lists.Add(GameMode.StarNormalRandomLover,   mConfigs.starNormalRandomLover.name);

            lists.Add(GameMode.StarQuestion,            mConfigs.starQuestion.name);
            lists.Add(GameMode.StarTouchQuestion,       mConfigs.starTouchQuestion.name);
            lists.Add(GameMode.StarNormalRandomQuestion, mConfigs.starNormalRandomQuestion.name);
        }
        private void LoadCovers()
        {
            ModeVisualConfig config = mConfigs;
            covers.Add(GameMode.StarNormal, config.star.cover);
            covers.Add(GameMode.VOSNormal4Key, config.vos.cover);
            covers.Add(GameMode.StarLovers, config.starLovers.cover);
            covers.Add(GameMode.StarTeam, config.starTeam.cover);
            covers.Add(GameMode.StarBubble, config.starBubble.cover);
            covers.Add(GameMode.StarBubbleLovers, config.starBubbleLovers.cover);
            covers.Add(GameMode.StarBubbleTeam, config.starBubbleTeam.cover);
            covers.Add(GameMode.StarTouch, config.starTouch.cover);
            covers.Add(GameMode.StarTouchLovers, config.starTouchLovers.cover);

            covers.Add(GameMode.StarNormalRandom, mConfigs.starNormalRandom.cover);
            covers.Add(GameMode.StarNormalRandomLover, mConfigs.starNormalRandomLover.cover);

            covers.Add(GameMode.StarQuestion, mConfigs.starQuestion.cover);
            covers.Add(GameMode.StarTouchQuestion, mConfigs.starTouchQuestion.cover);
            covers.Add(GameMode.StarNormalRandomQuestion, mConfigs.starNormalRandomQuestion.cover);
        }
        private void LoadSprites()
        {
            ModeVisualConfig configs = mConfigs;
            sprites.Add(GameMode.StarNormal,            configs.star.sprite);
            sprites.Add(GameMode.VOSNormal4Key,         configs.vos.sprite);
            sprites.Add(GameMode.StarLovers,            configs.starLovers.sprite);
            sprites.Add(GameMode.StarTeam,              configs.starTeam.sprite);
            sprites.Add(GameMode.StarBubble,            configs.starBubble.sprite);
            sprites.Add(GameMode.StarBubbleLovers,      configs.starBubbleLovers.sprite);
            sprites.Add(GameMode.StarBubbleTeam,        configs.starBubbleTeam.sprite);
            sprites.Add(GameMode.StarTouch,             configs.starTouch.sprite);
            sprites.Add(GameMode.StarTouchLovers,       configs.starTouchLovers.sprite);
            sprites.Add(GameMode.StarNormalRandom,      mConfigs.starNormalRandom.sprite);
            sprites.Add(GameMode.StarNormalRandomLover, mConfigs.starNormalRandomLover.sprite);
            sprites.Add(GameMode.StarQuestion,          mConfigs.starQuestion.sprite);
            sprites.Add(GameMode.StarTouchQuestion,     mConfigs.starTouchQuestion.sprite);
            sprites.Add(GameMode.StarNormalRandomQuestion, mConfigs.starNormalRandomQuestion.sprite);
        }
        private void BuildNameIndex()
        {
            // Two modes with the same configured name would make Add throw here, so names must be
            // unique across modes.
            foreach (var gm in lists.Keys)
            {
                espl.Add(lists[gm], gm);
            }
        }
        public string GetName(GameMode mode)
        {
            string result;
            bool found = lists.TryGetValue(mode, out result);
            if (!found)
            {
                // A mode with no entry yields an empty string instead of null.
                result = string.Empty;
            }
            return result;
        }

        public string GetCover(GameMode mode)
        {
            string result;
            bool found = covers.TryGetValue(mode, out result);
            if (!found)
            {
                result = string.Empty;
            }
            // Every cover lookup is logged with the mode and its result, found or not.
            UnityEngine.Debug.Log(mode.ToString() + "  " + result);
            return result;
        }

        public string GetSprite(GameMode mode)
        {
            string sprite;
            bool found = sprites.TryGetValue(mode, out sprite);
            if (!found)
            {
                sprite = string.Empty;
            }

            return sprite;
        }

        public GameMode GetModeByName(string name)
        {
            // StarNormal is passed as the default for names not in the index.
            GameMode mode = espl.Get(name, GameMode.StarNormal);
            return mode;
        }

        /// <summary>
        /// Created on the first call; a second instance would re-add the same keys to the static
        /// lists and throw.
        /// </summary>
        public static ModeVisualCatalog Instance()
        {
            if (sgInstance == null)
            {
                sgInstance = new ModeVisualCatalog();
            }
            return sgInstance;
        }
    }
}
