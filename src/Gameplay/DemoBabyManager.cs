/*
 * Keeps static preview characters and poses them, with a fixed scene camera, in the role-create
 * room and the wait room. Child-stage previews are cached one per gender by GetGenderPreview. The
 * two demo players exist between CreateDemoPlayers and ClearDemoPlayers, and several methods call
 * into them without a null check. Each Build method computes model and camera poses for the
 * current world, prepares items at once, then queues an AsyncTask. That task's callback waits for
 * item readiness, consults the optional ValidityCheck, frees copied displays and clears
 * IsDemoLocked. SaveBabyTransform stores the live rig's pose, which RestoreBabyInWaitRoom
 * reapplies, and StartDemoPlayer restores the camera pose saved by the wait-room Build paths.
 */
using UnityEngine;
using System.Collections.Generic;
using Metadata;
using LANRAREL.Rpcdata;
using LANRAREL.Common;
using App.Layout;
using ListItems;
using Gender = global::Metadata.Gender;

namespace Gameplay {
    public class DemoBabyManager {

        /// <summary>
        /// Pose of the wait-room rig's model root, written by SaveBabyTransform and read back in
        /// RestoreBabyInWaitRoom's deferred callback.
        /// </summary>
        private static Vector3 savedBabyPosition;
        private static Quaternion savedBabyRotation;
        /// <summary>
        /// Preview handed out by GetDemoBaby. For the Child age group it is one of the shared
        /// per-gender previews below; otherwise it is a presenter held here until ReleaseDemoBaby.
        /// </summary>
        private static CharacterPresenter demoBaby;
        /// <summary>
        /// Child-stage previews, created on the first request for each gender and kept for reuse;
        /// HidePreviews only disables their renderers.
        /// </summary>
        private static CharacterPresenter maleDemoBaby;
        private static CharacterPresenter femaleDemoBaby;
        /// <summary>
        /// Cleared by each deferred callback the Build methods queue, whether or not the preview
        /// ends up shown; EnterDemoPlayer only hides things while it is set.
        /// </summary>
        public static bool IsDemoLocked;
        /// <summary>
        /// Adult previews built by CreateDemoPlayers; they are null until then, and several methods
        /// below call into them without checking.
        /// </summary>
        private static CharacterPresenter maleDemoPlayer;
        private static CharacterPresenter femaleDemoPlayer;
        private static Camera playerCamera;
        /// <summary>
        /// Role-create camera pose, filled from the scene on the first read of GetPlayerCamera and
        /// used as the camera target in the RoleCreateRoom branches.
        /// </summary>
        public static Vector3 PlayerCameraPosition;
        public static Quaternion PlayerCameraRotation;
        /// <summary>
        /// Fixed-camera pose captured by BuildRoleCreateDemo and BuildDefaultDemo in the wait room,
        /// so StartDemoPlayer can return the camera there.
        /// </summary>
        private static Vector3 savedCameraPosition;
        private static Quaternion savedCameraRotation;
        /// <summary>
        /// Built once by StartDemoPlayer and reused for every later enqueue.
        /// </summary>
        private static AsyncTask.TaskPredicate readyPredicate;
        /// <summary>
        /// Gender of the latest BuildRoleCreateDemo call; its deferred callback places the preview
        /// only if no call for another gender came after it.
        /// </summary>
        private static Gender lastGender = Gender.Both;

        /// <summary>
        /// Returns the cached demo preview when its life stage and gender match the request; a
        /// mismatch is logged and released before a new one is fetched. Any gender other than Male,
        /// Both included, is treated as Female. Example: a cached female Child preview and a
        /// request for a male Child drop the cached one (no Release, since it is Child stage) and
        /// return the shared male preview.
        /// </summary>
        public static CharacterPresenter GetDemoBaby(Gender gender, AvatarBuilder.AgeGroup ageGroup) {
            gender = gender == Gender.Male ? Gender.Male : Gender.Female;

            if (demoBaby != null) {
                if (demoBaby.Character().LifeStage() != ageGroup || demoBaby.Character().CharacterGender() != gender) {
                    Debug.LogError("~~~~~~~~~~~~~Forgot to destroy DemoBabyInScene");
                    ReleaseDemoBaby();
                }
            }

            if (null == demoBaby) {
                // Child requests reuse the shared per-gender preview rather than building a
                // presenter, which is why ReleaseDemoBaby skips Release for Child-stage previews.
                if (ageGroup == AvatarBuilder.AgeGroup.Child) {
                    demoBaby = GetGenderPreview(gender);
                } else {
                    demoBaby = new CharacterPresenter(new AvatarBuilder(gender, ageGroup), false);
                }
            }
            return demoBaby;

        }

        /// <summary>
        /// Dresses the local player's rig model and moves it into the WaitRoom at pos/rot. Slots in
        /// eqList are emptied first, then each display in myClothes is added with replacement, and
        /// RefreshInventory is passed to MoveToSceneChecked as its callback. Without a rig it logs
        /// an error and changes nothing.
        /// </summary>
        public static void PlaceItemsInWaitRoom(List<ItemDisplay> myClothes, List<int> eqList, Vector3 pos, Quaternion rot) {
            BabyController baby = LocalPlayer.GetInstance().RigLink();

            if (null == baby) {
                DebugLog.Error("No baby Active!!", new object[0]);
                return;
            }

            baby.BabyModel().SetModelActive(true);
            foreach (int eq in eqList) {
                baby.BabyModel().TakeItemAt(eq);
            }
            foreach (ItemDisplay display in myClothes) {
                baby.BabyModel().AddItemReplacing(display);
            }
            baby.MoveToSceneChecked(pos, rot, WorldType.WaitRoom, BabyController.RefreshInventory, true);

        }

        /// <summary>
        /// Frees only a non-Child preview, because Child previews are the shared ones from
        /// GetGenderPreview; the reference is dropped in every case, so the next GetDemoBaby
        /// fetches or builds afresh.
        /// </summary>
        public static void ReleaseDemoBaby() {
            if (demoBaby != null && demoBaby.Character() != null && demoBaby.Character().LifeStage() != AvatarBuilder.AgeGroup.Child) {
                demoBaby.Release();
            }
            demoBaby = null;
        }

        /// <summary>
        /// Applies the same slot removals and replacing additions as PlaceItemsInWaitRoom, but to
        /// the demo preview's character, then refreshes the inventory. It returns without changes
        /// when the demo or its model object is missing, or when there is no local player or rig.
        /// </summary>
        public static void ApplyItemsToDemo(List<ItemDisplay> myClothes, List<int> eqList) {
            if (demoBaby == null || null == demoBaby.ModelObject()) {
                return;
            }
            LocalPlayer player = LocalPlayer.GetInstance();
            if (null == player) {
                return;
            }
            BabyController baby = LocalPlayer.GetInstance().RigLink();
            if (null == baby) {
                return;
            }

            foreach (int eq in eqList) {
                demoBaby.Character().TakeItemAt(eq);
            }
            foreach (ItemDisplay display in myClothes) {
                demoBaby.Character().AddItemReplacing(display);
            }
            BabyController.RefreshInventory();
        }

        /// <summary>
        /// Lazily builds one Child-stage presenter per gender and returns the same instance on
        /// later calls; every gender but Male maps to the female one.
        /// </summary>
        public static CharacterPresenter GetGenderPreview(Gender gender) {

            if (gender == Gender.Male) {
                if (null == maleDemoBaby) {
                    maleDemoBaby = new CharacterPresenter(new AvatarBuilder(gender, AvatarBuilder.AgeGroup.Child), false);
                }
                return maleDemoBaby;
            }

            if (null == femaleDemoBaby) {
                femaleDemoBaby = new CharacterPresenter(new AvatarBuilder(gender, AvatarBuilder.AgeGroup.Child), false);
            }

            return femaleDemoBaby;
        }

        /// <summary>
        /// Shows the Child-stage preview for gender beside the rig. If the rig is a Child of the
        /// same gender, the given inventory is loaded (plus the rig's selected item when its count
        /// is above zero). Without an inventory, displays are copied from the rig's model instead.
        /// In every other case default equipment is applied. The camera is set now and again in the
        /// callback once the preview has entered the world.
        /// </summary>
        public static CharacterPresenter BuildDemoBabyScene(Gender gender, RpcDataVector<GInventory> inventory, ValidityCheck validityCheck) {

            Vector3 pos = Vector3.zero;
            Quaternion rot = Quaternion.identity;

            Vector3 camPos = Vector3.zero;
            Quaternion camRot = Quaternion.identity;
            // A scene object named FixedCamera must exist, as the lookup result is used directly.
            Transform fixedCam = GameObject.Find("FixedCamera").transform;

            BabyController baby = LocalPlayer.GetInstance().RigLink();
            // In any world other than RoleCreateRoom and WaitRoom, model and camera poses stay at
            // the zero vector and identity.
            if (WorldBase.Current().WorldType() == WorldType.RoleCreateRoom) {

                //新生成的宝宝的位置要与现在服务器上尚未选择的宝宝的位置相同
                pos = (LocalPlayer.GetInstance().CurrentGender() == Gender.Female ? DefaultFemalePosition : DefaultMalePosition);
                rot = (LocalPlayer.GetInstance().CurrentGender() == Gender.Female ? DefaultFemaleRotation : DefaultMaleRotation);

                camPos = PlayerCameraPosition;
                camRot = PlayerCameraRotation;

            } else if (WorldBase.Current().WorldType() == WorldType.WaitRoom) {
                if (baby != null && baby.BabyType() == AvatarBuilder.AgeGroup.Child) {
                    pos = LocalPlayer.GetInstance().RigLink().GetPosition();
                } else {
                    pos = LocalPlayer.GetInstance().GetPosition();
                }

                // Faces the model toward the world origin on the horizontal plane. Example: pos
                // (10, 3, 0) gives dir (-10, 0, 0), normalized to (-1, 0, 0), so rot turns forward
                // to -X. A pos on the vertical axis through the origin would give a near-zero dir,
                // so forward is used instead.
                Vector3 dir = Vector3.zero - pos;
                dir.y = 0;
                if (dir.magnitude <= 0.0001f) {
                    dir = Vector3.forward;
                } else {
                    dir = dir.normalized;
                }
                rot = Quaternion.FromToRotation(Vector3.forward, dir);

                // The camera sits 28.24 units further along dir and 12.05795 up; for the example
                // above it lands at (-18.24, 15.06, 0), on the origin side of the model.
                camPos = pos + dir * 28.24f + Vector3.up * 12.05795f;

                float screenspotX = 0.3f;
                // 1 - 0.3 * 2 = 0.4, and atan(0.4) is about 21.8 degrees. Camera yaw is the
                // model's yaw plus 180, which looks back at the model, plus this offset, so the
                // model sits to one side of the view centre under a fixed pitch of about 5.2
                // degrees. For the example, 270 + 180 + 21.8 wraps to 111.8 degrees.
                float screendL = Mathf.Atan(1f - screenspotX * 2f) * Mathf.Rad2Deg;
                camRot = Quaternion.Euler(5.202879f, rot.eulerAngles.y + 180f + screendL, 0f);
            }
            // Always the shared Child preview, whatever the rig's age group.
            CharacterPresenter demo = GetGenderPreview(gender);

            List<ItemDisplay> elements = null;
            if (baby != null && baby.BabyType() == AvatarBuilder.AgeGroup.Child) {

                if (baby.Gender() == gender) {
                    if (inventory != null) {
                        demo.Character().LoadInventory(inventory);
                        if (baby.SelectedItem() != null && 0 < baby.SelectedCount()) {
                            demo.Character().LoadInventoryItem(baby.SelectedItem());
                        }
                    } else {
                        // Display copies taken from the rig's model; both paths of the deferred
                        // callback destroy and dispose them.
                        elements = demo.GetItemDisplays(baby.BabyModel());
                    }
                } else {
                    demo.Character().ApplyDefaultEquip();
                }
            } else {
                demo.Character().ApplyDefaultEquip();
            }

            ShopController shopController = UIControllerManager.GetUIController<ShopController>("UIShopController");
            if (null != shopController && shopController.IsReady()) {
                demo.StartFlyState();
            }

            // Applied now so the view moves before items finish loading; the callback applies the
            // same pose again after the preview enters the world.
            fixedCam.rotation = camRot;
            fixedCam.position = camPos;

            // The closures capture this call's pos, rot, camera pose, elements and validityCheck,
            // so a later call does not change what this callback applies.
            AsyncTask.Enqueue(null, null, (context) => {
                return demo.Character().AreItemsReady();
            }, (context) => {

                // The check is captured for the deferred callback; if it returns false by then, the
                // lock flags are cleared, copied displays are freed and the preview is not shown.
                if (validityCheck != null && !validityCheck()) {
                    ShopController.genderLocked = false;
                    IsDemoLocked = false;
                    if (elements != null) {
                        foreach (ItemDisplay item in elements) {
                            item.DestroyObject();
                            item.Dispose();
                        }
                    }
                    return true;
                }

                // pendingSetup picks the entry route: without one, the preview enters through
                // EnterWorld with ResetToStand as its callback; with one, the plain Enter is used.
                if (null == demo.pendingSetup) {
                    demo.EnterWorld(WorldBase.Current().WorldType(), null, demo.ResetToStand);
                } else {
                    demo.Enter(WorldBase.Current().WorldType());
                }
                demo.Position(pos);
                demo.Rotation(rot);
                fixedCam.rotation = camRot;
                fixedCam.position = camPos;

                if (elements != null) {
                    foreach (ItemDisplay item in elements) {
                        item.DestroyObject();
                        item.Dispose();
                    }
                }
                IsDemoLocked = false;
                ShopController.genderLocked = false;
                return true;
            });

            return demo;
        }

        /// <summary>
        /// Shows the Child-stage preview matching the rig's gender, dressed by copying displays off
        /// the rig's model. An active rig is required, since activeBaby is used for its gender
        /// without a null check. The callback waits until both the preview's and the rig's items
        /// are ready and always frees the copies first. Unlike BuildDemoBabyScene, it leaves
        /// ShopController.genderLocked untouched.
        /// </summary>
        public static CharacterPresenter BuildBabyScene(ValidityCheck validityCheck) {
            Vector3 pos = Vector3.zero;
            Quaternion rot = Quaternion.identity;

            Vector3 camPos = Vector3.zero;
            Quaternion camRot = Quaternion.identity;
            Transform fixedCam = GameObject.Find("FixedCamera").transform;

            BabyController activeBaby = LocalPlayer.GetInstance().RigLink();
            if (WorldBase.Current().WorldType() == WorldType.RoleCreateRoom) {

                //新生成的宝宝的位置要与现在服务器上尚未选择的宝宝的位置相同
                pos = (LocalPlayer.GetInstance().CurrentGender() == Gender.Female ? DefaultFemalePosition : DefaultMalePosition);
                rot = (LocalPlayer.GetInstance().CurrentGender() == Gender.Female ? DefaultFemaleRotation : DefaultMaleRotation);

                camPos = PlayerCameraPosition;
                camRot = PlayerCameraRotation;

            } else if (WorldBase.Current().WorldType() == WorldType.WaitRoom) {
                if (activeBaby != null && activeBaby.BabyType() == AvatarBuilder.AgeGroup.Child) {
                    pos = LocalPlayer.GetInstance().RigLink().GetPosition();
                } else {
                    pos = LocalPlayer.GetInstance().GetPosition();
                }

                Vector3 dir = Vector3.zero - pos;
                dir.y = 0;
                if (dir.magnitude <= 0.0001f) {
                    dir = Vector3.forward;
                } else {
                    dir = dir.normalized;
                }
                rot = Quaternion.FromToRotation(Vector3.forward, dir);

                camPos = pos + dir * 28.24f + Vector3.up * 12.05795f;

                float screenspotX = 0.3f;
                float screendL = Mathf.Atan(1f - screenspotX * 2f) * Mathf.Rad2Deg;
                camRot = Quaternion.Euler(5.202879f, rot.eulerAngles.y + 180f + screendL, 0f);
            }
            CharacterPresenter demo = GetGenderPreview(activeBaby.Gender());

            List<ItemDisplay> elements = null;
            elements = demo.GetItemDisplays(activeBaby.BabyModel());

            AsyncTask.Enqueue(null, null, (context) => {
                return demo.Character().AreItemsReady() && activeBaby.BabyModel().AreItemsReady();
            }, (context) => {
                if (elements != null) {
                    foreach (ItemDisplay item in elements) {
                        item.DestroyObject();
                        item.Dispose();
                    }
                }

                // The copies are already freed here, so a failed check only has to clear the lock.
                if (validityCheck != null && !validityCheck()) {
                    IsDemoLocked = false;
                    return true;
                }

                demo.Enter(WorldBase.Current().WorldType());
                demo.Position(pos);
                demo.Rotation(rot);
                fixedCam.rotation = camRot;
                fixedCam.position = camPos;

                IsDemoLocked = false;
                return true;
            });


            return demo;
        }

        /// <summary>
        /// Only disables renderers of the two shared Child previews; both stay cached, and missing
        /// ones are skipped.
        /// </summary>
        public static void HidePreviews() {

            if (null != femaleDemoBaby) {
                femaleDemoBaby.SetRenderersEnabled(false);
            }

            if (null != maleDemoBaby) {
                maleDemoBaby.SetRenderersEnabled(false);
            }

        }


        /// <summary>
        /// Fallback poses used by the RoleCreateRoom branches of BuildDemoBabyScene and
        /// BuildBabyScene, chosen by the local player's current gender.
        /// </summary>
        public static Quaternion DefaultMaleRotation {
            get {
                return Quaternion.Euler(0, 0, 0);
            }
        }

        public static Vector3 DefaultMalePosition {
            get {
                return new Vector3(549f, -7.6f, 22f);
            }
        }


        public static Quaternion DefaultFemaleRotation {
            get {
                return Quaternion.Euler(0, 0, 0);
            }
        }


        public static Vector3 DefaultFemalePosition {
            get {
                return new Vector3(549, -7.6f, 22f);
            }
        }


        /// <summary>
        /// Hides the local player in the wait room, then records and hides the rig through
        /// SaveBabyTransform; StartDemoPlayer and RestoreBabyInWaitRoom undo these steps.
        /// </summary>
        public static void ExitDemoBaby() {
            if (WorldBase.Current().WorldType() == WorldType.WaitRoom) {
                LocalPlayer.GetInstance().SetVisibilityFlag(false, Player.VisibilityFlag.All);
            }
            SaveBabyTransform();
        }


        /// <summary>
        /// In the wait room it stores the rig model root's world pose for RestoreBabyInWaitRoom and
        /// clears the rig's Extra display flag; without a rig the saved pose keeps its old value.
        /// In any other world it hides the demo preview on the UIWaitHallController page instead.
        /// </summary>
        public static void SaveBabyTransform() {
            if (WorldBase.Current().WorldType() == WorldType.WaitRoom) {
                BabyController wBaby = LocalPlayer.GetInstance().RigLink();   //waitRoomBaby

                if (null != wBaby) {
                    //记录坐标和朝向
                    savedBabyPosition = wBaby.BabyModel().ModelRoot().transform.position;
                    savedBabyRotation = wBaby.BabyModel().ModelRoot().transform.rotation;
                    if (null != wBaby) {
                        wBaby.SetDisplayFlag(false, BabyController.DisplayFlag.Extra);
                    }

                }
            } else {
                HallRoomPage mainui = UIControllerManager.GetUIController<HallRoomPage>("UIWaitHallController");
                mainui.SetDemoBabyVisible(false);
            }
        }


        /// <summary>
        /// Hides the shared Child previews, then reverses SaveBabyTransform. In the wait room it
        /// sets the Extra flag again and, once the rig's items are ready, moves the rig back to the
        /// saved pose. Elsewhere it shows the hall page's demo preview again.
        /// </summary>
        public static void RestoreBabyInWaitRoom() {
            HidePreviews();

            if (WorldBase.Current().WorldType() == WorldType.WaitRoom) {
                BabyController wBaby = LocalPlayer.GetInstance().RigLink();   //waitRoomBaby
                if (null != wBaby) {
                    wBaby.SetDisplayFlag(true, BabyController.DisplayFlag.Extra);

                    AsyncTask.Enqueue(null, null, (context) => {
                        return wBaby.BabyModel().AreItemsReady();
                    }, (context) => {
                        // Checked at callback time because the world or the rig's Renderers flag
                        // may change while items load; in that case the move is skipped.
                        if (wBaby.HasDisplayFlag(BabyController.DisplayFlag.Renderers) && WorldBase.Current().WorldType() == WorldType.WaitRoom) {
                            //设置位置和朝向
                            wBaby.MoveToSceneDefault(savedBabyPosition, savedBabyRotation, WorldBase.Current().WorldType());
                        }
                        return true;
                    });
                }
            } else {
                HallRoomPage mainui = UIControllerManager.GetUIController<HallRoomPage>("UIWaitHallController");
                mainui.SetDemoBabyVisible(true);
            }
        }

        /// <summary>
        /// While IsDemoLocked is set it only hides both demo players and the Child previews.
        /// Otherwise it restores the player view and then the rig. Both paths need
        /// CreateDemoPlayers to have run.
        /// </summary>
        public static void EnterDemoPlayer(Vector3 pos, Quaternion rot) {
            if (IsDemoLocked) {
                maleDemoPlayer.SetRenderersEnabled(false);
                femaleDemoPlayer.SetRenderersEnabled(false);

                HidePreviews();
                Debug.Log("DemoPlayer is Locked");
                return;
            }

            StartDemoPlayer(pos, rot);
            RestoreBabyInWaitRoom();
        }

        /// <summary>
        /// In the wait room it hides both demo players, returns the fixed camera to the saved pose
        /// and shows the local player. Once the active controller's items are ready, it enters the
        /// player into the world at pos/rot. In other worlds it hides the demo players and
        /// refreshes the hall page's demo panel.
        /// </summary>
        public static void StartDemoPlayer(Vector3 pos, Quaternion rot) {
            if (WorldBase.Current().WorldType() == WorldType.WaitRoom) {
                maleDemoPlayer.SetRenderersEnabled(false);
                femaleDemoPlayer.SetRenderersEnabled(false);


                Transform fixedCam = GameObject.Find("FixedCamera").transform;

                // If neither wait-room Build path has run, these fields still hold their default
                // values.
                fixedCam.position = savedCameraPosition;
                fixedCam.rotation = savedCameraRotation;

                LocalPlayer.GetInstance().SetVisibilityFlag(true, Player.VisibilityFlag.All);
                if (null == readyPredicate) {
                    readyPredicate = new AsyncTask.TaskPredicate(IsActiveControllerReady);
                }
                AsyncTask.Enqueue(null, null, readyPredicate, (context) => {

                    // Skipped if the body was hidden again or the world changed before the items
                    // became ready.
                    if (LocalPlayer.GetInstance().HasVisibilityFlag(Player.VisibilityFlag.Body) && WorldBase.Current().WorldType() == WorldType.WaitRoom) {
                        LocalPlayer.GetInstance().EnterWorld(pos, rot, WorldBase.Current().WorldType());
                    }
                    return true;

                });
            } else {
                maleDemoPlayer.SetRenderersEnabled(false);
                femaleDemoPlayer.SetRenderersEnabled(false);

                HallRoomPage mainui = UIControllerManager.GetUIController<HallRoomPage>("UIWaitHallController");
                mainui.RefreshDemoPanel(true);
            }
        }

        /// <summary>
        /// Same as BuildRoleCreateDemo without a validity check.
        /// </summary>
        public static CharacterPresenter GetDemoBabyForRoleCreate(Gender gender, RpcDataVector<GInventory> inventory) {
            return BuildRoleCreateDemo(gender, inventory, null);
        }

        /// <summary>
        /// Shows the adult demo player for gender. In the role-create room it copies the pose of
        /// Player/player, or falls back to a fixed pose and logs an error. In the wait room it
        /// first saves the fixed camera for StartDemoPlayer, then poses model and camera as
        /// BuildDemoBabyScene does. A given inventory is loaded; otherwise displays are copied from
        /// the active controller when genders match, or a random pattern is set.
        /// </summary>
        public static CharacterPresenter BuildRoleCreateDemo(Gender gender, RpcDataVector<GInventory> inventory, ValidityCheck validityCheck) {
            Vector3 pos = Vector3.zero;
            Quaternion rot = Quaternion.identity;

            Vector3 camPos = Vector3.zero;
            Quaternion camRot = Quaternion.identity;
            Transform fixedCam = GameObject.Find("FixedCamera").transform;

            if (WorldBase.Current().WorldType() == WorldType.RoleCreateRoom) {
                GameObject playerObject = GameObject.Find("Player/player");
                if (playerObject != null) {
                    Transform playerTransform = playerObject.transform;
                    pos = playerTransform.position;
                    rot = playerTransform.rotation;
                } else {
                    Debug.LogError("PlayerRoot/player is not found, please check the RoleCreateRoom scene");
                    pos = new Vector3(544f, -7.6f, 24f);
                    rot = Quaternion.Euler(0f, 0f, 0f);
                }
                camPos = PlayerCameraPosition;
                camRot = PlayerCameraRotation;

            } else if (WorldBase.Current().WorldType() == WorldType.WaitRoom) {
                savedCameraPosition = fixedCam.position;
                savedCameraRotation = fixedCam.rotation;
                pos = LocalPlayer.GetInstance().GetPosition();

                Vector3 dir = Vector3.zero - pos;
                dir.y = 0;
                if (dir.magnitude <= 0.0001f) {
                    dir = Vector3.forward;
                } else {
                    dir = dir.normalized;
                }
                rot = Quaternion.FromToRotation(Vector3.forward, dir);

                camPos = pos + dir * 28.24f + Vector3.up * 12.05795f;

                float screenspotX = 0.3f;
                float screendL = Mathf.Atan(1f - screenspotX * 2f) * Mathf.Rad2Deg;
                camRot = Quaternion.Euler(5.202879f, rot.eulerAngles.y + 180f + screendL, 0f);
            }
            // Null until CreateDemoPlayers has run, and the lines below use it directly.
            CharacterPresenter demo = GetDemoPlayer(gender);

            List<ItemDisplay> elements = null;
            if (inventory != null) {
                AvatarBuilder builder = demo.Character();
                builder.LoadInventory(inventory);
            } else if (LocalPlayer.GetInstance().CurrentGender() == gender) {
                elements = demo.GetItemDisplays(LocalPlayer.GetInstance().ActiveController());
            } else {
                demo.Character().ResetToRandomPattern();
            }

            ShopController shopController = UIControllerManager.GetUIController<ShopController>("UIShopController");
            if (null != shopController && shopController.IsReady()) {
                demo.StartFlyState();
            }

            fixedCam.rotation = camRot;
            fixedCam.position = camPos;
            // Recorded before enqueueing so that a later call for another gender overrides this
            // one. Example: Male then Female requested before Male's items are ready; the Male
            // callback sees Female, skips entering and posing, but still frees its copies and
            // clears both locks.
            lastGender = gender;

            AsyncTask.Enqueue(null, null, (context) => {
                return demo.Character().AreItemsReady();
            }, (context) => {
                if (validityCheck != null && !validityCheck()) {
                    IsDemoLocked = false;
                    ShopController.genderLocked = false;
                    if (elements != null) {
                        foreach (ItemDisplay item in elements) {
                            item.DestroyObject();
                            item.Dispose();
                        }
                    }
                    return true;
                }

                if (lastGender == gender) {
                    demo.Enter(WorldBase.Current().WorldType());
                    demo.Position(pos);
                    demo.Rotation(rot);
                    fixedCam.rotation = camRot;
                    fixedCam.position = camPos;
                }

                if (elements != null) {
                    foreach (ItemDisplay item in elements) {
                        item.DestroyObject();
                        item.Dispose();
                    }
                }
                IsDemoLocked = false;
                ShopController.genderLocked = false;
                return true;
            });

            return demo;
        }

        public static CharacterPresenter GetDefaultDemoBaby() {
            return BuildDefaultDemo(null);
        }

        /// <summary>
        /// Shows the adult demo player for the local player's current gender, dressed by copying
        /// displays from the active controller, with poses chosen as in BuildRoleCreateDemo. The
        /// callback waits for both the preview's and the controller's items and frees the copies
        /// before the validity check. Like BuildBabyScene, it leaves ShopController.genderLocked
        /// untouched.
        /// </summary>
        public static CharacterPresenter BuildDefaultDemo(ValidityCheck validityCheck) {
            Vector3 pos = Vector3.zero;
            Quaternion rot = Quaternion.identity;

            Vector3 camPos = Vector3.zero;
            Quaternion camRot = Quaternion.identity;
            Transform fixedCam = GameObject.Find("FixedCamera").transform;

            if (WorldBase.Current().WorldType() == WorldType.RoleCreateRoom) {
                GameObject playerObject = GameObject.Find("Player/player");
                if (playerObject != null) {
                    Transform playerTransform = playerObject.transform;
                    pos = playerTransform.position;
                    rot = playerTransform.rotation;
                } else {
                    Debug.LogError("PlayerRoot/player is not found, please check the RoleCreateRoom scene");
                    pos = new Vector3(544f, -7.6f, 24f);
                    rot = Quaternion.Euler(0f, 0f, 0f);
                }
                camPos = PlayerCameraPosition;
                camRot = PlayerCameraRotation;

            } else if (WorldBase.Current().WorldType() == WorldType.WaitRoom) {
                savedCameraPosition = fixedCam.position;
                savedCameraRotation = fixedCam.rotation;
                pos = LocalPlayer.GetInstance().GetPosition();

                Vector3 dir = Vector3.zero - pos;
                dir.y = 0;
                if (dir.magnitude <= 0.0001f) {
                    dir = Vector3.forward;
                } else {
                    dir = dir.normalized;
                }
                rot = Quaternion.FromToRotation(Vector3.forward, dir);

                camPos = pos + dir * 28.24f + Vector3.up * 12.05795f;

                float screenspotX = 0.3f;
                float screendL = Mathf.Atan(1f - screenspotX * 2f) * Mathf.Rad2Deg;
                camRot = Quaternion.Euler(5.202879f, rot.eulerAngles.y + 180f + screendL, 0f);
            }
            CharacterPresenter demo = GetDemoPlayer(LocalPlayer.GetInstance().CurrentGender());

            // Iterated in the callback without a null check, so GetItemDisplays must return a list
            // here.
            List<ItemDisplay> elements = demo.GetItemDisplays(LocalPlayer.GetInstance().ActiveController());

            AsyncTask.Enqueue(null, null, (context) => {
                return demo.Character().AreItemsReady() && LocalPlayer.GetInstance().ActiveController().AreItemsReady();
            }, (context) => {
                foreach (ItemDisplay item in elements) {
                    item.DestroyObject();
                    item.Dispose();
                }

                if (validityCheck != null && !validityCheck()) {
                    IsDemoLocked = false;
                    return true;
                }

                demo.Enter(WorldBase.Current().WorldType());
                demo.Position(pos);
                demo.Rotation(rot);
                fixedCam.rotation = camRot;
                fixedCam.position = camPos;

                IsDemoLocked = false;
                return true;
            });

            return demo;
        }

        /// <summary>
        /// Both branches hide the two demo players; only in the wait room is the local player
        /// hidden as well.
        /// </summary>
        public static void HideDemoPlayers() {
            if (WorldBase.Current().WorldType() == WorldType.WaitRoom) {
                maleDemoPlayer.SetRenderersEnabled(false);
                femaleDemoPlayer.SetRenderersEnabled(false);
                LocalPlayer.GetInstance().SetVisibilityFlag(false, Player.VisibilityFlag.All);
            } else {
                maleDemoPlayer.SetRenderersEnabled(false);
                femaleDemoPlayer.SetRenderersEnabled(false);
            }
        }

        /// <summary>
        /// Any gender other than Male targets the female demo player.
        /// </summary>
        public static void SetPreviewVisible(Gender gender, bool visible) {
            if (gender == Gender.Male) {
                maleDemoPlayer.SetRenderersEnabled(visible);
            } else {
                femaleDemoPlayer.SetRenderersEnabled(visible);
            }
        }

        /// <summary>
        /// Returns null before CreateDemoPlayers or after ClearDemoPlayers; genders other than Male
        /// map to the female player.
        /// </summary>
        public static CharacterPresenter GetDemoPlayer(Gender gender) {
            return gender == Gender.Male ? maleDemoPlayer : femaleDemoPlayer;
        }

        /// <summary>
        /// Clears each model that exists, then drops both references so the next CreateDemoPlayers
        /// builds fresh presenters.
        /// </summary>
        public static void ClearDemoPlayers() {
            if (maleDemoPlayer != null && maleDemoPlayer.Character() != null) {
                maleDemoPlayer.Character().ClearModel();
            }
            if (femaleDemoPlayer != null && femaleDemoPlayer.Character() != null) {
                femaleDemoPlayer.Character().ClearModel();
            }
            maleDemoPlayer = null;
            femaleDemoPlayer = null;
        }

        /// <summary>
        /// Builds only the missing players, so repeated calls keep existing instances.
        /// </summary>
        public static void CreateDemoPlayers() {
            if (maleDemoPlayer == null) {
                AvatarBuilder maleBuilder = new AvatarBuilder(Gender.Male);
                maleDemoPlayer = new CharacterPresenter(maleBuilder);
            }
            if (femaleDemoPlayer == null) {
                AvatarBuilder femaleBuilder = new AvatarBuilder(Gender.Female);
                femaleDemoPlayer = new CharacterPresenter(femaleBuilder);
            }
        }

        /// <summary>
        /// The first successful lookup copies the scene camera's pose into
        /// PlayerCameraPosition/Rotation, caches its Camera and deactivates the object; later reads
        /// return the cache. When the object is absent, fallback poses are written and null is
        /// returned. Since nothing is cached in that case, the lookup repeats on every read.
        /// </summary>
        public static Camera GetPlayerCamera {
            get {
                if (null == playerCamera) {
                    GameObject cameraObject = GameObject.Find("Player_Camera/Camera");
                    if (null != cameraObject) {
                        PlayerCameraPosition = cameraObject.transform.position;
                        PlayerCameraRotation = cameraObject.transform.rotation;
                        playerCamera = cameraObject.camera;
                        cameraObject.SetActive(false);
                    } else {
                        Debug.LogError("Player_Camera/Camera is not found, please check the RoleCreateRoom scene");
                        PlayerCameraPosition = new Vector3(548.9637f, 5.414874f, 61.476f);
                        PlayerCameraRotation = Quaternion.Euler(6.792911f, 180f, 0f);
                    }
                }
                return playerCamera;
            }
        }

        /// <summary>
        /// Readiness test for StartDemoPlayer's task; it ignores its context argument.
        /// </summary>
        private static bool IsActiveControllerReady(object context) {
            return LocalPlayer.GetInstance().ActiveController().AreItemsReady();
        }

        /// <summary>
        /// Invoked inside the deferred callbacks; a false result skips showing the preview but
        /// still clears IsDemoLocked and frees any copied displays.
        /// </summary>
        public delegate bool ValidityCheck();

    }
}
