/*
 * Base platform API whose virtual members do nothing or return fixed defaults, such as -1, false
 * or an empty account. Subclasses override the ones their platform supports. UserAccount carries
 * the account fields, and several non-virtual members are other names or shorter overloads that
 * route into the virtual ones.
 */
using UnityEngine;

namespace DanceGame
{
    public class PlatformApiBase
    {
        public class UserAccount
        {
            /// <summary>
            /// An account built by the base class has an empty UserId, null for every other string
            /// and -1 for Credit and Platform.
            /// </summary>
            public string UserId = string.Empty;
            public string UserName;
            public string NickName;
            public string Avatar;
            public string Email;
            public string Phone;
            public string Game;
            public string Token;
            public int Credit = -1;
            public int Platform = -1;

            // The login screens read the account under these names.
            public string Uid { get { return UserId; } }
            public string AccountName { get { return UserName; } }
            public string DisplayName { get { return NickName; } }
            public string SessionToken { get { return Token; } }
        }

        // Callers reach these members under other names too.
        public int PlatformSys { get { return GetLoginStatus(); } }
        public bool IsExitHandledByPlatform() { return ConfirmExit(); }
        public void ExitGame() { NotifyExited(); }
        public void ShowConsortiumBoard() { EnterAccountForum(); }

        #region platform api

        public virtual UserAccount GetUserAccount()
        {
            return new UserAccount();
        }

        public virtual int GetLoginStatus()
        {
            return -1;
        }
        //login
        public virtual void Login()
        {
        }

        /// <summary>
        /// These overloads have no partyId and pass -1 instead, so a subclass override receives -1
        /// for it.
        /// </summary>
        public void CreateRole(long roleId, string roleName, long serverid, string serverName)
        {
            CreateRole(roleId, roleName, serverid, serverName, -1);
        }

        public void SetRoleInfo(long roleId, string roleName, int level, int vipLevel, long serverid, string serverName)
        {
            SetRoleInfo(roleId, roleName, level, vipLevel, serverid, serverName, -1);
        }

        public virtual void CreateRole(long roleId, string roleName, long serverid, string serverName, long partyId)
        {
        }

        public virtual void SetRoleInfo(long roleId, string roleName, int level, int vipLevel, long serverid,
            string serverName, long partyId)
        {
        }

        public virtual void RoleLevelUp (long roleId, string roleName, int level, int vipLevel, long serverid, string serverName, long partyId)
        {
        }

        public virtual void CheckGuestAccount()
        {
        }

        public virtual void EnterAccountHome()
        {
        }

        public virtual void EnterAccountForum()
        {
        }

        public virtual void PayOrder(long orderid, long serverid, long money,string roleName )
        {
            
        }

        public virtual void Logout ()
        {
        }

        //sdk exit dialog
        public virtual bool ConfirmExit()
        {
            return false;
        }

        public virtual void NotifyExited()
        {
        }

        public virtual string GetPlatformName()
        {
            return string.Empty;
        }

        public virtual void ClearSession()
        {
        }

        #region Social

        public virtual void FetchPlatformFriendList(int page = 0, int size = 10)
        {
        }

        /// <summary>
        /// int.MaxValue sets every status bit unless a subclass sets another mask.
        /// </summary>
        public virtual int GetDefaultStatusMask()
        {
            return int.MaxValue;
        }

        /// <summary>
        /// The base mapping turns every index into 0, so GetLowestBitIndex returns 0 for any input
        /// unless a subclass overrides this.
        /// </summary>
        public virtual int MapBitIndex(int index)
        {
            return 0;
        }

        public virtual void GetPlatformPlayedFriendList()
        {            
        }

        public virtual void SendMessageToPlatformFriend (string uid,string data)
        {
        }

        #endregion

        public virtual void SetAccessToken(string key)
        {
            Debug.LogError("You call this in edit enviroment?What the fuck!");
        }

        #endregion

        public virtual void InitializePlatform()
        {
        }

        /// <summary>
        /// Counts trailing zero bits and maps the count through MapBitIndex. For example, 12
        /// (binary 1100) shifts right twice and gives index 2. Zero returns 0 before the loop,
        /// because with no set bit the loop would never end. Any nonzero value stops at its lowest
        /// set bit, so int.MinValue gives 31.
        /// </summary>
        public int GetLowestBitIndex(int bit)
        {
            if (bit == 0)
                return 0;
            int index = 0;
            while ((bit & 1) != 1)
            {
                bit = bit >> 1;
                index++;
            }
            return MapBitIndex(index);
        }
    }
}
