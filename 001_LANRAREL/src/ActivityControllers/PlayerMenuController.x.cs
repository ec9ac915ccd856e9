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
        /// Regular is the default value of a new entry.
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
