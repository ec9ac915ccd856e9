/*
 * Wraps one game role of a Line friend as list-row data, copying the role fields and leaving the
 * head image empty until a portrait is delivered.
 */
using UnityEngine;
using DanceGame;

namespace ListItems
{
    /// <summary>
    /// LineFriendRoleEntry
    /// </summary>
    class LineFriendRoleEntry : ListItemData
    {
        public long RoleId;
        public string RoleName;
        public sbyte Gender;
        public int ServerId;
        public string ServerName;
        public Texture2D HeadImage;

        public LineFriendRoleEntry(LineFriendRoleInfo item)
        {
            RoleId = item.RoleId;
            RoleName = item.RoleName;
            Gender = item.Gender;
            ServerId = item.ServerId;
            ServerName = item.ServerName;
            // Starts null so the row shows a default by gender;
            // UILineFriendRoleListDlg.SetHeadImage fills it when the face photo arrives.
            HeadImage = null;
        }
    }
}
