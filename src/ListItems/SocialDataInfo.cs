/*
 * Plain data holders for a Line friend and that friend's game roles, read by the friend dialogs;
 * each entry of a friend's Roles list becomes one row in the role list dialog.
 */
namespace ListItems
{
    public class LineFriendInfo2
    {
        //Line id
        public string LineId;
        //LINE ID name
        public string LineName;
        public int Level;
        public int Rank;
        public bool IsVisible;
		public bool IsBlocked;

        //Line头像访问路径
		public string HeadImageUrl;      
        public bool IsNew;
        //最后在线时间
        public long LastOnlineTime;
        //游戏角色列表信息
        public System.Collections.Generic.List<LineFriendRoleInfo> Roles;
    }

    /// <summary>
    /// Copied field by field into LineFriendRoleEntry when the role list is built.
    /// </summary>
    public class LineFriendRoleInfo
    {
        //角色ID
        public long RoleId;
        //角色名
		public string RoleName;
        //角色性别0表示男1表示女
        public sbyte Gender;
        //所属服务器ID
        public int ServerId;
        //所属服务器名
		public string ServerName;
    }
}
