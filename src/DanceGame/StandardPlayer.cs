/*
 * A dance role that always reports itself available, ready and valid, and passes mode behaviour to
 * the handler registered for its game mode.
 */
using UnityEngine;
using Metadata;

namespace DanceGame
{
    class StandardPlayer : DanceRole
    {
        public StandardPlayer(long num, Gender gender) : base(num, gender)
        {
        }
        /// <summary>
        /// Fails when the base entry fails or no handler exists; otherwise it calls CanHit, ignores
        /// its result and succeeds.
        /// </summary>
        public override bool EnterMode(GameMode game_mode)
        {
            bool isok = base.EnterMode(game_mode);
            if (!isok)
            {
                return false;
            }
            ModeRuleHandler mode = ModeRuleRegistry.GetInstance().GetHandler(this.GetGameMode());
            if (mode == null)
            {
                return false;
            }
            mode.CanHit(this);
            return true;
        }
        /// <summary>
        /// Works like EnterMode but through CanMiss, with no base call first.
        /// </summary>
        public override bool ActivateEffect()
        {
            ModeRuleHandler mode = ModeRuleRegistry.GetInstance().GetHandler(this.GetGameMode());
            if (mode == null)
            {
                return false;
            }
            mode.CanMiss(this);
            return true;
        }

        public override bool IsAvailable()
        {
            return true;
        }

        public override bool IsReady()
        {
            return true;
        }
        public override bool IsValid()
        {
            return true;
        }
    }
}
