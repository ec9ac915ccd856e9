using System.Collections.Generic;
using DanceGame;
using LANRAREL;
using LANRAREL.Rpcdata;

namespace Activities
{
    /// <summary>
    /// The local player's buffs as the last buff notify listed them, grouped by buff type.
    /// </summary>
    public class NoteStore
    {
        private static readonly NoteStore instance = new NoteStore();

        public Dictionary<BuffKey, List<Buff>> buffsByType = new Dictionary<BuffKey, List<Buff>>();

        public static NoteStore GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// How many buffs the player has.
        /// </summary>
        public int GetBuffCount()
        {
            int count = 0;
            foreach (List<Buff> buffs in buffsByType.Values)
            {
                count += buffs.Count;
            }
            return count;
        }

        public void RegisterHandlers()
        {
            MessageBus.Register("NoteStore", BuffNotify.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnBuffNotify));
        }

        /// <summary>
        /// A buff whose item is no buff template is left out.
        /// </summary>
        private bool OnBuffNotify(Command command)
        {
            buffsByType.Clear();
            foreach (Buff buff in ((BuffNotify)command).buffs)
            {
                Metadata.BuffTemplate template = Metadata.Template.GetValue(buff.itemid) as Metadata.BuffTemplate;
                if (template == null)
                {
                    continue;
                }
                List<Buff> buffs;
                if (!buffsByType.TryGetValue((BuffKey)template.buff_type, out buffs))
                {
                    buffs = new List<Buff>();
                    buffsByType.Add((BuffKey)template.buff_type, buffs);
                }
                buffs.Add(buff);
            }
            return false;
        }
    }
}
