/*
 * Connects couple, friend, photo and baby events to the personal info dialog (UIPersonalInfoRoot).
 * The constructor subscribes every handler and Unsubscribe removes the same set. Most handlers
 * forward to dlg only when it is non-null, so events that arrive before SetPersonalInfoRoot are
 * dropped. Photo changes use two steps: a take-photo message loads the image into the www field,
 * and a later upload request posts those bytes. Showing a lover's profile is also two steps:
 * SetLoverId records the id and requests the info, and the reply is shown only if its role id
 * matches.
 */
using LANRAREL;
using System;
using System.Collections;
using System.Collections.Generic;
using DanceGame;
using ActivityControllers;
using Gameplay;
using App.Layout;
using UnityEngine;


namespace ListItems
{
    public class PersonalInfoController : ControllerBase
    {
        /// <summary>
        /// Holds the most recently loaded photo between LoadPhoto and OnUploadPhoto; null means
        /// there is nothing to upload.
        /// </summary>
        private WWW www;
        private UIPersonalInfoRoot dlg;
        /// <summary>
        /// Zero means no lover-info request is pending. SetLoverId sets it, and ShowRoleInfo clears
        /// it once the matching reply arrives.
        /// </summary>
        private long requestLoverInfoId;

        
        /// <summary>
        /// The event removals in Unsubscribe match these subscriptions because delegates for the
        /// same method on the same instance compare equal.
        /// </summary>
        public PersonalInfoController(string uctlName) : base(uctlName)
        {
            PhotoCache.Instance.AddFacePhotoHandler(new PhotoCache.FacePhotoHandler(this.OnGetPhoto));
            FriendActionHelper.AddInfoHandler(new Action<SocialPlayerState>(this.OnRoleInfo));
            CoupleManager.Instance().LoverNameReceived += new CoupleManager.LoverNameHandler(this.OnGetLoverName);
            CoupleManager.Instance().LoverAdded += new Action<long, bool>(this.OnLoverChanged);
            CoupleManager.Instance().LoverRemoved += new Action<long, bool>(this.OnLoverChanged);
            CoupleManager.Instance().FormerNameListUpdated += new CoupleManager.FormerNameListHandler(this.OnUpdateFormerNameList);
            CoupleManager.Instance().OpenModifyNameRequested += new CoupleManager.OpenModifyNameHandler(this.OnOpenModifyName);
            CoupleManager.Instance().ModifyNameNotified += new CoupleManager.ModifyNameNotifyHandler(this.OnModifyNameNotify);
            CoupleManager.Instance().OpenFormerNameRequested += new CoupleManager.OpenFormerNameHandler(this.OnOpenFormerName);
            CoupleManager.Instance().FormerNameButtonUpdated += new CoupleManager.FormerNameButtonHandler(this.OnUpdateFormerNameButton);
            CoupleManager.Instance().UploadPhotoRequested += new Action<string>(this.OnUploadPhoto);

            // Unsubscribe unregisters with the same "PersonalInfo" key and MSG_TAKEPHOTO id.
            MessageBus.Register("PersonalInfo", SystemMessageReciever.MSG_TAKEPHOTO, 6000, new MessageBus.MessageHandler(this.OnTakePhoto));
            BabyManager.Instance().BriefInfoChanged += new Action<bool>(this.RefreshBabyInfo);

            // The baby-info handler is added here and removed in Unsubscribe.
            CoupleManager.Instance().BabyInfoReceived += new Action<CoupleManager.CoupleInfo>(this.SetBabyId);
        }

        /// <summary>
        /// Accepts exactly one parameter, the file to load, and returns true only in that case. A
        /// null array or any other length returns false and loads nothing.
        /// </summary>
        private bool OnTakePhoto(string[] param)
        {
            if ((param != null) && (param.Length == 1))
            {
                string file = param[0];
                Debug.Log("TakePhoto---->" + file);
                // Loading runs as a coroutine on Game, so the photo arrives after this handler has
                // already returned true.
                Game.StartCoroutine(this.LoadPhoto(file));
                return true;
            }
            return false;
        }

        private IEnumerator LoadPhoto(string file)
        {
            // The request is kept in the field rather than a local so that OnUploadPhoto can reuse
            // its bytes.
            this.www = new WWW(file);
            yield return this.www;
            // On failure the field is cleared, so a following upload request finds nothing to
            // send.
            if (this.www.error != null)
            {
                Debug.Log("LoadPhotoError:" + this.www.error);
                SysMessageController.Popup("error:" + this.www.error);
                this.www.Dispose();
                this.www = null;
            }
            else
            {
                if (this.dlg != null)
                {
                    // On success www is kept alive for the upload. The head image is refreshed for
                    // the local player even when no dialog is attached.
                    this.dlg.SetSelfHeadImage(this.www.texture);
                }
                CoupleManager.Instance().RefreshHeadImage(LocalPlayer.GetInstance().GetId());
            }
        }

        /// <summary>
        /// Does nothing unless a loaded photo is pending. The bytes are read before Dispose, and
        /// the field is cleared so the same photo is not uploaded twice.
        /// </summary>
        private void OnUploadPhoto(string file)
        {
            if (this.www != null)
            {
                Game.StartCoroutine(this.UploadPhoto(file, this.www.bytes));
                this.www.Dispose();
                this.www = null;
            }
        }

        private IEnumerator UploadPhoto(string gameInfo, byte[] data)
        {
            WWWForm form = new WWWForm();
            form.AddField("gameinfo", gameInfo);
            // The image part gets a random GUID as its file name and the content type "image/jpg";
            // the gameinfo field carries the string passed in as file.
            form.AddBinaryData("image", data, Guid.NewGuid().ToString(), "image/jpg");
            WWW w = new WWW("http://photo.example/photo/mTouchUpload.action", form);
            yield return w;
            if (w.error != null)
            {
                SysMessageController.Popup("UploadPhoto:" + w.error);
            }
            else
            {
                // After a successful upload, the local player's cached face photo is dropped and
                // then queried again, so later lookups do not serve the old image.
                PhotoCache.Instance.RemoveFacePhoto(Game.Instance.CurServerId, LocalPlayer.GetInstance().GetId(), false);
                PhotoCache.Instance.QueryFacePhoto(Game.Instance.CurServerId, LocalPlayer.GetInstance().GetId(), true, true);
            }
        }

        /// <summary>
        /// Both LoverAdded and LoverRemoved come here; the id and success flag are ignored and the
        /// dialog refreshes as a whole.
        /// </summary>
        private void OnLoverChanged(long gid, bool succ)
        {
            if (this.dlg != null)
            {
                this.dlg.OnLoverChanged();
            }
        }

        private void OnGetPhoto(int roleid, long gid, Texture2D photoTexture, bool isCustomPhoto)
        {
            // Photos are forwarded only when the first argument equals the current server id and a
            // dialog is attached.
            if ((roleid == Game.Instance.CurServerId) && (this.dlg != null))
            {
                this.dlg.OnGetPhoto(gid, isCustomPhoto, photoTexture);
            }
        }

        private void OnGetLoverName()
        {
            if (this.dlg != null)
            {
                this.dlg.OnGetLoverName();
            }
        }

        private void OnUpdateFormerNameList()
        {
            if (this.dlg != null)
            {
                this.dlg.OnUpdateFormerNameList();
            }
        }

        private void OnOpenModifyName()
        {
            int modifyNameCardItemId = Metadata.Config.Item<Metadata.PersonalInfoString>().modifyNameCardItemId;
            // If TryPromptHornPurchase returns true for one configured name-change item, the
            // dialog is not opened. Otherwise the modify-name dialog opens with CoupleManager's
            // ModifyName as the submit callback.
            if (!FastBuyController.TryPromptHornPurchase(modifyNameCardItemId, 1))
            {
                if (this.dlg != null)
                {
                    this.dlg.OnOpenModifyNameDlg(null, new Action<string>(CoupleManager.Instance().ModifyName));
                }
            }
        }

        private void OnModifyNameNotify(string name)
        {
            if (this.dlg != null)
            {
                this.dlg.OnModifyNameNotify(name);
            }
        }

        private void OnOpenFormerName()
        {
            if (this.dlg != null)
            {
                this.dlg.OnOpenFormerNameDlg();
            }
        }

        private void OnUpdateFormerNameButton(bool ifShowLabel)
        {
            if (this.dlg != null)
            {
                this.dlg.OnUpdateFormerNameButton(ifShowLabel);
            }
        }

        private void OnRoleInfo(SocialPlayerState state)
        {
            // Role info is ignored entirely while the current world is a PlayRoom.
            if (WorldBase.Current().WorldType() != Metadata.WorldType.PlayRoom)
            {
                if (LocalPlayer.GetInstance().IsMainPlayerBusy())
                {
                    if (LocalPlayer.GetInstance().IsFollowing())
                    {
                        // While following, only a default popup appears and the profile is not
                        // shown.
                        SysMessageController.Popup(Metadata.Config.Item<Metadata.NonDanceActionMsgConfig>().in_interactive_instant_action_hint, PopupMessage.MessageBoxStyle.Default);
                    }
                    else
                    {
                        PopupMessage _x = SysMessageController.Popup(Metadata.Config.Item<Metadata.NonDanceActionMsgConfig>().cant_open_personalInfo_hint, PopupMessage.MessageBoxStyle.Confirm);
                        // When busy but not following, the profile appears only if the user
                        // confirms. Control is re-enabled first, and the captured state is shown
                        // from inside the callback.
                        _x.OnOk = delegate (MessageContext userdata)
                        {
                            LocalPlayer.GetInstance().SetControlEnabled(true, true);
                            this.ShowRoleInfo(state);
                        };
                    }
                }
                else
                {
                    this.ShowRoleInfo(state);
                }
            }
        }

        private void ShowRoleInfo(SocialPlayerState state)
        {
            // The checks run inside the GetUI callback, so the world type is tested again at that
            // point.
            DialogManager.Instance().GetUI(typeof(UIPersonalInfoRoot), delegate (Component obj)
            {
                // Only a reply for the pending lover id is shown. For example, SetLoverId(42)
                // followed by info for role 42 shows it and resets the id to 0, so a later reply
                // for 42 is ignored.
                if ((this.requestLoverInfoId != 0) && (state.RoleId == this.requestLoverInfoId))
                {
                    if ((this.dlg != null) && (WorldBase.Current().WorldType() != Metadata.WorldType.PlayRoom))
                    {
                        this.dlg.Show(state);
                    }
                    // The pending id is cleared on a match even when the dialog could not be
                    // shown.
                    this.requestLoverInfoId = 0;
                }
            });
        }

        /// <summary>
        /// Same test as IsOtherInfoVisible; it is kept as a separate method so it can be wrapped as
        /// the Condition2 added in SetPersonalInfoRoot.
        /// </summary>
        private bool IsOtherInfoShowing()
        {
            return ((this.dlg != null) && this.dlg.OtherInfoVisible);
        }

        public void OpenPersonalInfo()
        {
            // After GetUI delivers the UI, OnPersonalInfoLoaded clicks the lover button on the
            // attached dialog.
            DialogManager.Instance().GetUI(typeof(UIPersonalInfoRoot), new Action<Component>(this.OnPersonalInfoLoaded));
        }

        public override IEnumerator CreateRoutine()
        {
            // There is no loading routine; the dialog is obtained through DialogManager.GetUI
            // instead.
            return null;
        }

        public void SetPersonalInfoRoot(UIPersonalInfoRoot dlg)
        {
            this.dlg = dlg;
            if (this.dlg == null)
            {
                // Ready simply mirrors whether a dialog is attached.
                this.Ready = false;
            }
            else
            {
                this.Ready = true;
            }
            WaitingRoomController ee = UIControllerManager.GetUIController<WaitingRoomController>("UIWaitingRoomController");
            // A freshly created delegate for the same method on this instance compares equal to
            // one already in the list, so repeated calls add the condition only once.
            if ((ee != null) && !ee.joystickTargets.Contains(new DialogManager.Condition2(this.IsOtherInfoShowing)))
            {
                ee.joystickTargets.Add(new DialogManager.Condition2(this.IsOtherInfoShowing));
            }
        }

        public bool IsSelfInfoVisible()
        {
            return ((this.dlg != null) && this.dlg.SelfInfoVisible);
        }

        public bool IsOtherInfoVisible()
        {
            return ((this.dlg != null) && this.dlg.OtherInfoVisible);
        }

        /// <summary>
        /// Returns true only when BabyManager returns a non-empty string; msg is always overwritten
        /// with that result.
        /// </summary>
        public bool TryGetBabyInfo(bool isGame, out string msg)
        {
            bool isSucc = false;
            msg = string.Empty;
            msg = BabyManager.Instance().GetBabyInfo(isGame);
            if (!msg.IsNullOrEmpty())
            {
                isSucc = true;
            }
            Debug.Log("~~~~~Babys: " + msg + "~~~~~~");
            return isSucc;
        }

        public void HideInfo()
        {
            // Both visibility checks handle a null dialog, so Hide is reached only when a dialog
            // exists and one panel is showing.
            if (this.IsSelfInfoVisible() || this.IsOtherInfoVisible())
            {
                this.dlg.Hide();
            }
        }

        public void SetLoverId(long loverId)
        {
            // The id is stored before the request is sent, so the reply handled in ShowRoleInfo
            // can be matched.
            this.requestLoverInfoId = loverId;
            FriendActionHelper.RequestInfo(loverId);
        }

        public void RefreshBabyInfo(bool show)
        {
            if (null != this.dlg)
            {
                this.dlg.RefreshBabyBriefInfo(show);
            }
        }

        /// <summary>
        /// A positive id selects that role; zero or a negative id falls back to the local player,
        /// so an id of 0 selects the local player.
        /// </summary>
        public void SetBabyId(CoupleManager.CoupleInfo data)
        {
            if (data.Info.id > 0L)
            {
                BabyManager.Instance().SelectedRoleId = data.Info.id;
            }
            else
            {
                BabyManager.Instance().SelectedRoleId = LocalPlayer.GetInstance().GetId();
            }
        }

        /// <summary>
        /// Mirrors the constructor's subscriptions one for one, including the message-bus
        /// registration.
        /// </summary>
        public override void Unsubscribe()
        {
            PhotoCache.Instance.RemoveFacePhotoHandler(new PhotoCache.FacePhotoHandler(this.OnGetPhoto));
            FriendActionHelper.RemoveInfoHandler(new Action<SocialPlayerState>(this.OnRoleInfo));
            CoupleManager.Instance().LoverNameReceived -= new CoupleManager.LoverNameHandler(this.OnGetLoverName);
            CoupleManager.Instance().LoverAdded -= new Action<long, bool>(this.OnLoverChanged);
            CoupleManager.Instance().LoverRemoved -= new Action<long, bool>(this.OnLoverChanged);
            CoupleManager.Instance().FormerNameListUpdated -= new CoupleManager.FormerNameListHandler(this.OnUpdateFormerNameList);
            CoupleManager.Instance().OpenModifyNameRequested -= new CoupleManager.OpenModifyNameHandler(this.OnOpenModifyName);
            CoupleManager.Instance().ModifyNameNotified -= new CoupleManager.ModifyNameNotifyHandler(this.OnModifyNameNotify);
            CoupleManager.Instance().OpenFormerNameRequested -= new CoupleManager.OpenFormerNameHandler(this.OnOpenFormerName);
            CoupleManager.Instance().FormerNameButtonUpdated -= new CoupleManager.FormerNameButtonHandler(this.OnUpdateFormerNameButton);
            CoupleManager.Instance().UploadPhotoRequested -= new Action<string>(this.OnUploadPhoto);

            MessageBus.Unregister("PersonalInfo", SystemMessageReciever.MSG_TAKEPHOTO);
            BabyManager.Instance().BriefInfoChanged -= new Action<bool>(this.RefreshBabyInfo);
            CoupleManager.Instance().BabyInfoReceived -= new Action<CoupleManager.CoupleInfo>(this.SetBabyId);
        }

        /// <summary>
        /// The component argument is ignored; the dialog already stored in the field is used
        /// instead.
        /// </summary>
        private void OnPersonalInfoLoaded(Component comp)
        {
            if (this.dlg != null)
            {
                this.dlg.ClickButtonLover();
            }
        }
    }
}
