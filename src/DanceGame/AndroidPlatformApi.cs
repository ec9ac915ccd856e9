/*
 * Adapts the platform API to Android by forwarding each call, by method name, to a Java object
 * obtained in InitializePlatform. Until that object is found PlatformObj is null. Void calls then
 * only log, and calls that return a value give the base class defaults: -1, false or an empty
 * account.
 */
using System;
using UnityEngine;

namespace DanceGame
{
    /// <summary>
    /// Android implementation of the platform API. It forwards the calls to the Java platform interface
    /// that the system API hands out when InitializePlatform is called.
    /// </summary>
    public class AndroidPlatformApi : PlatformApiBase
    {
        /// <summary>
        /// Stays null until InitializePlatform accepts an interface with a non-empty static
        /// PlatformName. Every forwarding call checks it first.
        /// </summary>
        private AndroidJavaObject PlatformObj;
        /// <summary>
        /// Used only in the failure message of InitializePlatform.
        /// </summary>
        private readonly string unityJavaClsName = "api.jalvano.platform.PlatformObject";
        private string platformName = string.Empty;

        /// <summary>
        /// Passes the arguments on as a params array, so they reach the Java method in the order
        /// given. A missing object is logged, not thrown.
        /// </summary>
        void CallPlatform(string name, params object[] param)
        {
            if (null != PlatformObj)
                PlatformObj.Call(name, param);
            else Debug.Log("Platform JavaCall Failed: Java class is not create!");
        }

        #region override实现

        /// <summary>
        /// Like the other calls this one checks PlatformObj, and returns an empty account if
        /// InitializePlatform found no platform interface.
        /// </summary>
        public override UserAccount GetUserAccount()
        {
            UserAccount info = new UserAccount();
            if (null == PlatformObj)
                return info;
            // The using block disposes the returned Java account object once its fields are
            // copied. Each Get reads a Java field by its exact name.
            using (AndroidJavaObject obj = PlatformObj.Call<AndroidJavaObject>("GetUserAccount"))
            {
                info.Avatar = obj.Get<string>("avatar");
                info.Credit = obj.Get<int>("credit");
                info.Email = obj.Get<string>("email");
                info.Game = obj.Get<string>("game");
                info.NickName = obj.Get<string>("nickName");
                info.Phone = obj.Get<string>("phone");
                info.Platform = obj.Get<int>("platform");
                info.Token = obj.Get<string>("token");
                info.UserId = obj.Get<string>("userId");
                info.UserName = obj.Get<string>("userName");
            }
            return info;
        }

        public override int GetLoginStatus()
        {
            // Returns -1 when there is no platform object, the same as the base class default.
            if (null != PlatformObj)
                return PlatformObj.Call<int>("GetLoginStatus");
            return -1;
        }

        //platform login
        public override void Login()
        {
            CallPlatform("Login");
        }

        public override void CreateRole(long roleId, string roleName, long serverid, string serverName, long partyId)
        {
            CallPlatform("CreateRole", roleId, roleName, serverid, serverName, partyId);
        }

        public override void SetRoleInfo(long roleId, string roleName, int level, int vipLevel, long serverid,
            string serverName, long partyId)
        {
            CallPlatform("SetRoleInfo", roleId, roleName, level, serverid, serverName, partyId);
        }

        public override void RoleLevelUp(long roleId, string roleName, int level, int vipLevel, long serverid, string serverName, long partyId)
        {
            CallPlatform("RoleLevelUp", roleId, roleName, level, serverid, serverName, partyId);
        }

        public override void CheckGuestAccount()
        {
            CallPlatform("CheckGuestAccount");
        }

        public override void EnterAccountHome()
        {
            CallPlatform("EnterAccountHome");
        }

        public override void EnterAccountForum()
        {
            CallPlatform("EnterAccountForum");
        }

        public override void PayOrder(long orderid, long serverid, long money, String roleName)
        {
            Debug.Log(string.Format("orderid={0},serverid={1},money={2},{3}",orderid,serverid,money,roleName));
            CallPlatform("PayOrder",orderid,serverid,money,roleName);
        }

        public override void Logout()
        {
            CallPlatform("Logout");
        }

        /// <summary>
        /// Stays an empty string until InitializePlatform accepts an interface.
        /// </summary>
        public override string GetPlatformName()
        {
            return platformName;
        }

        #region Social

        public override void FetchPlatformFriendList(int page = 0, int size = 10)
        {
            CallPlatform("FetchPlatformFriendList", page, size);
        }

        public override void GetPlatformPlayedFriendList()
        {
            CallPlatform("GetPlatformPlayedFriendList");
        }

        public override void SendMessageToPlatformFriend(string uid,string data)
        {
            CallPlatform("SendMessageToPlatformFriend", uid, data);
        }

        #endregion

        #region Interface需要在Main线程调用

        public override void ClearSession()
        {
        }

        public override void SetAccessToken(string key)
        {
            CallPlatform("SetAccessToken", key);
        }

        #endregion

        public override bool ConfirmExit()
        {
            // Asks the Java side, through "OnExit", whether it handles exit itself. Without a
            // platform object the answer is false, as in the base class.
            if (null != PlatformObj)
                return PlatformObj.Call<bool>("OnExit");
            return false;
        }

        public override void NotifyExited()
        {
            if (null != PlatformObj)
                PlatformObj.Call("OnExited");
        }

        #endregion

        public override void InitializePlatform()
        {
            try
            {
                // The cast and the Java calls are all inside the try. A system API of another
                // type, or a failing Java call, is only logged and leaves PlatformObj unchanged.
                AndroidJavaObject obj = ((AndroidSystemApi)ApiManager.SystemApi).GetPlatformInterface();
                // An interface whose PlatformName is null or empty is rejected just like a null
                // interface.
                if (obj != null && !string.IsNullOrEmpty(obj.GetStatic<string>("PlatformName")))
                {
                    PlatformObj = obj;
                    platformName = obj.GetStatic<string>("PlatformName");
                }
                else
                    PlatformObj = null;
            }
            catch (Exception e)
            {
                Debug.Log("Platform Init Exception:" + e.Message + "\n" + e.StackTrace);
            }
            if (null != PlatformObj)
                Debug.Log("Platform Object:" + platformName + " created successfully!");
            else Debug.Log("Platform Object:" + unityJavaClsName + " failed to create");
        }
    }
}
