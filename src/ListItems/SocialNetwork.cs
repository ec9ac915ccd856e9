/*
 * Defines three UI controllers and one list-item type. InfoUpdateController and VipController act
 * on a dialog root handed to them by BindInfoRoot or BindVipRoot and set Ready from whether a root
 * is bound. Both open their dialog through DialogManager, and InfoUpdateController's coroutines
 * keep yielding until the dialog has been requested and then closed. RoomInfoController subscribes
 * a protocol handler when it is constructed and shows a room dialog with a placeholder. It then
 * sends a brief-info request and fills the dialog from the reply, using the target it stored
 * before sending.
 */
using System;
using System.Collections;
using UnityEngine;
using LANRAREL;
using Object = UnityEngine.Object;
using LANRAREL.Rpcdata;
using DanceGame;
using Gameplay;

namespace ListItems
{
    internal class InfoUpdateController : ControllerBase
    {
        private UIUpdateInfoRoot updateInfoRoot;

        public InfoUpdateController(string name) : base(name)
        {
        }
        
        /// <summary>
        /// Yields every frame until the DialogManager callback has run and the root then stops
        /// being Visible. The || short-circuits, so Visible is not read before the callback. The
        /// callback shows the root bound through BindInfoRoot, not the component it receives.
        /// </summary>
        public IEnumerator StartRoutine()
        {
            var isVisible = false;

            DialogManager.Instance().GetUI(typeof(UIUpdateInfoRoot), (obj) =>
                    {
                        if (updateInfoRoot != null)
                        {
                            updateInfoRoot.Show();
                        }

                        isVisible = true;
                    });

            while (!isVisible || updateInfoRoot.Visible)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Waits the same way as StartRoutine, but shows the given text and title flag.
        /// </summary>
        public IEnumerator ShowUpdateInfo(string text, bool isShowTitle)
        {
            var isVisible = false;
            DialogManager.Instance().GetUI(typeof(UIUpdateInfoRoot), (obj) =>
            {
                if (updateInfoRoot != null)
                {
                    
                    updateInfoRoot.Show(text, isShowTitle);
                }

                isVisible = true;
            });

            while (!isVisible || updateInfoRoot.Visible)
            {
                yield return null;
            }
        }

        public void BindInfoRoot(UIUpdateInfoRoot setUIUpdateInfo)
        {
            updateInfoRoot = setUIUpdateInfo;
            Ready = (updateInfoRoot != null);            
        }

        /// <summary>
        /// True only while a root is bound and visible.
        /// </summary>
        public bool Name()
        {
            return updateInfoRoot != null && updateInfoRoot.Visible;
        }
    }

    internal class VipController : ControllerBase
    {
        private UIVIPRoot vipRoot;

        public VipController(string name) : base(name)
        {
        }

        /// <summary>
        /// This controller has no creation coroutine.
        /// </summary>
        public override IEnumerator CreateRoutine()
        {
            return null;
        }

        public void BindVipRoot(UIVIPRoot setUIVIP)
        {
            vipRoot = setUIVIP;
            if (vipRoot == null)
            {
                Ready = false;
            }
            else
            {
                Ready = true;
            }
        }

        /// <summary>
        /// Opens the settings view of the bound root; skipped while the VIP system is closed.
        /// </summary>
        public void StartRoutine()
        {
            if (!LocalPlayer.IsVipSystemOpen()) return;
            if (vipRoot != null)
            {
                vipRoot.ShowSetting();
            }
        }

        /// <summary>
        /// true requests the root from DialogManager and shows it in OnVipRootLoaded; false hides
        /// the bound root directly. Both cases are skipped while the VIP system is closed.
        /// </summary>
        public void SetVipVisible(bool isShow)
        {
            if (!LocalPlayer.IsVipSystemOpen()) return;

            if (isShow)
            {
                DialogManager.Instance().GetUI(typeof(UIVIPRoot), OnVipRootLoaded);
            }
            else
            {
                if (vipRoot != null)
                {
                  vipRoot.Show(isShow);
                }
            }

        }

        /// <summary>
        /// Classifies index against the local player. It returns 1 when index is negative or above
        /// VipLevel(), and 2 when index is in range and EnabledFlags is true at that index;
        /// otherwise 0. Example with VipLevel 3 and EnabledFlags {false, false, true}: index 2
        /// gives 2, index 3 gives 0 because it lies beyond the flags, index 4 gives 1.
        /// </summary>
        public static int GetAccessState(int index)
        {
            if (index < 0 || index > LocalPlayer.GetInstance().VipLevel())
            {
                return 1;
            }

            if (LocalPlayer.GetInstance().EnabledFlags!=null&& index< LocalPlayer.GetInstance().EnabledFlags.Length && LocalPlayer.GetInstance().EnabledFlags[index])
            {
                return 2;
            }

            return 0;
        }

        public bool Name()
        {
            return vipRoot != null && vipRoot.Visible;
        }

        /// <summary>
        /// Refreshes the bound root's info while the VIP system is open.
        /// </summary>
        public void IsReady()
        {
            if (!LocalPlayer.IsVipSystemOpen()) return;

            if (vipRoot != null)
            {
                vipRoot.UpdateInfo();

            }
        }

        public void ShowVipAward(int index)
        {
            if (!LocalPlayer.IsVipSystemOpen()) return;

            if (vipRoot != null)
            {
                vipRoot.ShowAward(index);
            }
        }

        /// <summary>
        /// Shows the bound vipRoot field; the loaded component argument is not used.
        /// </summary>
        private void OnVipRootLoaded(Component component)
        {
            vipRoot.Show(true);
        }
    }

    /// <summary>
    /// List item data carrying a role's brief info into OpenPlayerMenu.
    /// </summary>
    public class PlayerMenuArgs : ListItemData
    {
        public RoomRoleBriefInfo BriefInfo;

    }

    public class RoomInfoController : ControllerBase
    {
        private RoomTarget roomTarget;
        private UIRoomInfoDlg roomInfoDlg;

        public RoomInfoController(string name) : base(name)
        {
            // Subscribes OnProtocol on the message bus under this controller's name, so each new
            // instance adds its own subscription.
            MessageBus.Register(name, 1411, 6000, OnProtocol);
        }

        /// <summary>
        /// Delegates creation to the hall controller's StartRoutine, fetched or created through
        /// UIControllerProvider. The cast binds the call to ControllerBase's member rather than any
        /// same-named member HallRoomPage hides it with.
        /// </summary>
        public override IEnumerator CreateRoutine()
        {
            HallRoomPage callController = UIControllerProvider.GetWaitHall();
            return ((ControllerBase)callController).StartRoutine();
        }

        /// <summary>
        /// Hides the room dialog.
        /// </summary>
        public void StartRoutine()
        {
            roomInfoDlg.Show(false);
        }

        /// <summary>
        /// id becomes LogicId and appId becomes RoomId. Example: RequestRoomInfo(7, 42) shows room
        /// 42 and sends a brief request with roomid 42.
        /// </summary>
        public void RequestRoomInfo(int id, int appId)
        {
            roomTarget = new RoomTarget {RoomId = appId,LogicId = id};
            ShowRoomInfo(roomTarget);
        }

        /// <summary>
        /// Stores the target before sending, because OnProtocol pairs the reply with roomTarget.
        /// The dialog is refreshed first with null brief info and again when the reply arrives.
        /// With no dialog bound, nothing is shown or sent.
        /// </summary>
        public void ShowRoomInfo(RoomTarget roomInfo)
        {
            roomTarget = roomInfo;
            if (roomInfoDlg != null)
            {
                
                roomInfoDlg.DoModal();
                roomInfoDlg.RefreshRoomInfo(null, roomInfo);
                GetRoomBriefInfo getBessInfo = new GetRoomBriefInfo
                {
                    roomid = roomInfo.RoomId
                };
                ProtocolSender.SendProtocol(getBessInfo);
            }
        }

        public void BindRoomInfoDlg(UIRoomInfoDlg dlg)
        {
            roomInfoDlg = dlg;
        }

        /// <summary>
        /// Joins the room last stored by RequestRoomInfo or ShowRoomInfo. It looks the hall
        /// controller up directly, without creating it.
        /// </summary>
        public void Name()
        {
            UIControllerManager.GetUIController<HallRoomPage>("UIWaitHallController").JoinRoom(roomTarget);
        }

        /// <summary>
        /// The as cast yields null for other protocol types. The dialog is refreshed only while it
        /// is shown, and the method returns false in every case.
        /// </summary>
        private bool OnProtocol(LANRAREL.IO.Protocol p)
        {
            GetRoomBriefInfo_Re gri = p as GetRoomBriefInfo_Re;
            if (roomInfoDlg.IsShow())
            {
                roomInfoDlg.RefreshRoomInfo(gri, roomTarget);
            }
            return false;
        }

        /// <summary>
        /// Passes the role id, the gender cast to Metadata.Gender and the name string to the player
        /// menu controller; null args do nothing.
        /// </summary>
        public void OpenPlayerMenu(PlayerMenuArgs roleInfo)
        {
            if (roleInfo != null)
            {
                UIControllerManager.GetUIController<PlayerMenuController>("UIPlayerMenuController").ShowPlayerMenu(
                    roleInfo.BriefInfo.roleid, (Metadata.Gender)roleInfo.BriefInfo.gender, roleInfo.BriefInfo.name.getString());
            }
        }
    }
}
