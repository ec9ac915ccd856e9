/*
 * Opens and hides the player menu dialog (UIPlayerMenuRoot); Ready tracks whether its root is
 * attached. RoomPlayerData holds a player's id, name and role for list entries.
 */
using DanceGame;
using ActivityControllers;
using UnityEngine;

namespace ListItems
{
    class PlayerMenuController : ControllerBase
    {
        private UIPlayerMenuRoot dlg;

        public PlayerMenuController(string uctlName) : base(uctlName)
        {
        }

        public override System.Collections.IEnumerator CreateRoutine()
        {
            return null;
        }

        /// <summary>
        /// Always returns true. The menu appears only if a dialog is attached by the time the GetUI
        /// callback runs.
        /// </summary>
        public bool ShowPlayerMenu(long playerId, Metadata.Gender gender, string name)
        {
            DialogManager.Instance().GetUI(typeof(UIPlayerMenuRoot), delegate (Component obj)
            {
                if (this.dlg != null)
                {
                    this.dlg.Show(playerId, gender, name);
                }
            });
            return true;
        }

        /// <summary>
        /// Runs the base StartRoutine when not ready, then returns true only if a dialog is
        /// attached and has been hidden.
        /// </summary>
        public bool StartRoutine()
        {
            if (!this.IsReady())
            {
                base.StartRoutine();
            }
            if (this.dlg != null)
            {
                this.dlg.Hide();
                return true;
            }
            return false;
        }

        public void SetPlayerMenuRoot(UIPlayerMenuRoot dlg)
        {
            this.dlg = dlg;
            if (this.dlg == null)
            {
                this.Ready = false;
            }
            else
            {
                this.Ready = true;
            }
        }
    }
}
namespace ActivityControllers
{
    using UnityEngine;
    using DanceGame;

    /// <summary>
    /// 玩家菜单列表基础数据
    /// </summary>
    public class RoomPlayerData : ListItemData
    {
        /// <summary>
        /// Distinguishes the Leader entry from Regular ones in a room player list.
        /// </summary>
        public enum PlayerRole
        {
            Regular,
            Leader
        }

        public long PlayerId;
        public string PlayerName;
        public PlayerRole Role;
    }
}
