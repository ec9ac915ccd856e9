/*
 * Drives the in-room ranking dialog: it ranks players who have a live role by score, shows a list
 * of spectators, and also shows a sync-perfect counter, a photo frame and a confirm-to-leave flow.
 * OnPostInit must run first, because it looks up every child object that the other methods use and
 * publishes the static Instance. OnShowDialog resets the panels and rebuilds both lists.
 * UpdateRankList can then be called again to re-sort the rows and refresh them in place. In lovers
 * mode the rows are vertical and there is one row per team. Otherwise the rows are horizontal and
 * there is one row per player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANRAREL;
using Metadata;
using DanceGame;
using Activities;
using ListItems;
using Gameplay;

public class UIPlayRoomRank:MBDlgBase {
    private const int RANK_NUM=4;
    private UILinearListView rank_list;
    private GameObject P_qlms_sp;
    private GameObject P_qlms_xiangkuang1;
    private GameObject _buttonQuit;

    private GameObject Button_spectator;
    private GameObject spectatorList;
    private UIListView list_spectator;
    private StarLoversConfig _starLoversCofig=Config.Item<StarLoversConfig>();
    private PlayRoomString _playRoomString=Config.Item<PlayRoomString>();
    public UIPlayRoomRank() {}
    private void _FindGameObjects() {
        rank_list=GetDlgItem<UILinearListView>("list_playerList");
        rank_list.SetPrefabType<UIScoreRankItem>("item_playerScore");
        rank_list.SetPrefabType<UILoverScoreRankItem>("item_loverName");
        _buttonQuit=transform.Find("Button_back").gameObject;
        P_qlms_sp=transform.Find("P_qlms_sp").gameObject;
        P_qlms_xiangkuang1=transform.Find("P_qlms_xiangkuang1").gameObject;
        Button_spectator=transform.Find("subdialog_spectator/Button_spectator").gameObject;
        spectatorList=transform.Find("subdialog_spectator/spectatorList").gameObject;
        list_spectator=spectatorList.GetChildByName("list_spectator").GetComponent<UIListView>();
        list_spectator.SetPrefabType<UIPlayRoomLooker>("item_spectator");
        list_spectator.DefaultItemType="item_spectator";
    }
    private void _RegisterEvent() {
        UIEventListener.Get(_buttonQuit).onClick+=_OnClick_Quit;
    }
    /// <summary>
    /// Asks for confirmation first; nothing is torn down until the player presses OK. The OK
    /// handler does nothing when there is no current room. Otherwise it releases star hit clips and
    /// pools, and in the result phase it also resets buff levels and destroys the heart effect. It
    /// then clears dance clips, sends RoomLeave and only after that raises the Quit flow event.
    /// </summary>
    private void _OnClick_Quit(GameObject go) {
        PopupMessage dlg=SysMessageController.Popup(_playRoomString.quitPlayRoomConfirm,PopupMessage.MessageBoxStyle.Confirm);
        dlg.OnOk=(userdata) => {
            CurrentRoom playRoom=CurrentRoom.GetInstance();
            if (playRoom!=null) {
                MBStarResource.Instance.ClearHitClips();
                MBStarResource.Instance.DestroyGameObjectPool();
                if (RoomState.GetInstance().IsResultPhase()) {
                    BuffManager.GetInstance().ResetLevels();
                    UIPlayRoomDismiss.Instance.DestroyMissToCoolHeart();
                }
                AvatarBuilder.ClearDanceClips();
                Game.IsBackgroundDownloadEnabled=true;
                ProtocolSender.SendCommand(new RoomLeave {
                    roomid=playRoom.GetRoomId()
                });
                DanceDirector.GetInstance().HandleEvent(FlowEvent.Quit);
            }
            return;
        };
    }
    /// <summary>
    /// A shorter leave path that skips the resource cleanup done in _OnClick_Quit: it re-enables
    /// background download, sends RoomLeave and quits the flow.
    /// </summary>
    private void _OnClick_QuitOK(MessageContext userdata) {
        CurrentRoom playRoom=CurrentRoom.GetInstance();
        if (playRoom!=null) {
            Game.IsBackgroundDownloadEnabled=true;
            ProtocolSender.SendCommand(new RoomLeave {
                roomid=playRoom.GetRoomId()
            });
            DanceDirector.GetInstance().HandleEvent(FlowEvent.Quit);
        }
    }
    protected override void OnPostInit() {
        _FindGameObjects();
        _RegisterEvent();
        Instance=this;
    }
    protected override void OnShowDialog() {
        NGUITools.SetActive(P_qlms_sp,false);
        NGUITools.SetActive(P_qlms_xiangkuang1,false);
        NGUITools.SetActive(rank_list.gameObject,true);
        rank_list.RemoveAll();
        // Lovers mode stacks team rows vertically; other modes lay player rows out horizontally.
        rank_list.layoutType=(GameModeRules.GetInstance().IsLovers() ? UILinearListView.LinearLayoutType.Vertical : UILinearListView.LinearLayoutType.Horizontal);
        UpdateRankList();
        // The spectator button is visible only when at least one looker exists.
        NGUITools.SetActive(Button_spectator,!(LookerManager.GetInstance().GetLookers().Count==0));
        list_spectator.RemoveAll();
        foreach (RankPlayer spectator in LookerManager.GetInstance()) {
            list_spectator.AddItem(new WaitingRoomItem {
                ItemIndex=spectator.RoleId
            });
        }
    }
    /// <summary>
    /// Players without an entry in ActorRegistry are dropped, so each later lookup by RoleId finds
    /// a role. The sort negates the sign of the score difference to put the highest score first.
    /// </summary>
    public void UpdateRankList() {
        ActorRegistry userManager=ActorRegistry.GetInstance();
        List<RankPlayer> presentUserList=new List<RankPlayer>();
        foreach (RankPlayer user in NoteRegistry.GetInstance().GetPlayers()) {
            DanceRole userInfo=userManager.Get(user.RoleId);
            if (userInfo!=null) {
                presentUserList.Add(user);
            }
        }
        presentUserList.Sort((p1,p2) => {
            return -Math.Sign(userManager.Get(p1.RoleId).GetScore()-userManager.Get(p2.RoleId).GetScore());
        });
        if (!GameModeRules.GetInstance().IsLovers()) {
            RankPlayer[] users=presentUserList.ToArray();
            int count=users.Length;
            // Rows are reused rather than rebuilt. Surplus rows are removed from the front, and
            // missing rows are appended. For example, 3 rows and 5 players give diff -2, so 2 rows
            // are added. The loop below then rewrites all 5 rows with rank 1 to 5.
            int diff=rank_list.Length-count;
            if (diff>0) {
                for (int i=0; i<diff; i++) {
                    rank_list.RemoveAtOnce(0);
                }
            }
            if (diff<0) {
                for (int i=0; i<-diff; i++) {
                    DanceRole userInfo=userManager.Get(users[i].RoleId);
                    // The values set here are placeholders in effect, because the loop that
                    // follows overwrites every row.
                    rank_list.AddItem(new ScoreRankData {
                        PlayerName=users[i].Name, Score=(int)userInfo.GetScore(), Combo=(userInfo.GetCombo()>0 ? userInfo.GetCombo() : 0), Rank=(i+1)
                    },"item_playerScore");
                }
            }
            for (int i=0; i<count; i++) {
                DanceRole userInfo=userManager.Get(users[i].RoleId);
                (rank_list[i].GetData() as ScoreRankData).PlayerName=users[i].Name;
                (rank_list[i].GetData() as ScoreRankData).Score=(int)userInfo.GetScore();
                (rank_list[i].GetData() as ScoreRankData).Combo=userInfo.GetCombo()>0 ? userInfo.GetCombo() : 0;
                (rank_list[i].GetData() as ScoreRankData).Rank=i+1;
                rank_list[i].Refresh();
            }
        } else {
            // Players are grouped by TeamId. Because presentUserList is already sorted, each
            // team's list runs from its highest scorer to its lowest.
            SortedDictionary<int,List<RankPlayer>> couples=new SortedDictionary<int,List<RankPlayer>>();
            for (int i=0; i<presentUserList.Count; i++) {
                RankPlayer user=presentUserList[i];
                List<RankPlayer> coupleList;
                if (!couples.TryGetValue(user.TeamId,out coupleList)) {
                    coupleList=new List<RankPlayer>();
                    couples[user.TeamId]=coupleList;
                }
                coupleList.Add(user);
            }
            Func<IEnumerable<RankPlayer>,float> sum=(p) => {
                float score=0;
                foreach (RankPlayer t in p) {
                    score+=userManager.Get(t.RoleId).GetScore();
                }
                return score;
            };
            // Teams are ordered by the sum of their members' scores, highest first.
            List<RankPlayer>[] u=couples.Values.Sort((p1,p2) => {
                return -Math.Sign(sum(p1)-sum(p2));
            });
            int count=u.Length;
            int diff=rank_list.Length-count;
            if (diff>0) {
                for (int i=0; i<diff; i++) {
                    rank_list.RemoveAtOnce(0);
                }
            }
            int starLevel=RoomState.GetInstance().GetDefaultMusicDifficulty();
            // heartInfos is indexed by difficulty minus one, so the default difficulty has to be 1
            // or higher and no larger than the array length.
            short heartFull=(short)_starLoversCofig.heartInfos[starLevel-1].heartFull;
            if (diff<0) {
                for (int i=0; i<-diff; i++) {
                    // The left slot takes the team's first member (its top scorer) and the right
                    // slot takes its last. A one-member team shows the same player on both sides.
                    RankPlayer boy=u[i][0];
                    RankPlayer girl=u[i][u[i].Count-1];
                    DanceRole boyUserInfo=userManager.Get(boy.RoleId);
                    DanceRole girlUserInfo=userManager.Get(girl.RoleId);
                    rank_list.AddItem(new LoverScoreRankData {
                        LeftName=boy.Name, RightName=girl.Name, LeftScore=(int)boyUserInfo.GetScore(), RightScore=(int)girlUserInfo.GetScore(),
                        LeftGender=boyUserInfo.GetGender(), RightGender=girlUserInfo.GetGender(), ProgressValue=(float)(boyUserInfo.GetHeartCount()%heartFull)/heartFull, Level=(i+1)
                    },"item_loverName");
                }
            }
            for (int i=0; i<count; i++) {
                RankPlayer boy=u[i][0];
                RankPlayer girl=u[i][u[i].Count-1];
                DanceRole boyUserInfo=userManager.Get(boy.RoleId);
                DanceRole girlUserInfo=userManager.Get(girl.RoleId);
                (rank_list[i].GetData() as LoverScoreRankData).LeftName=boy.Name;
                (rank_list[i].GetData() as LoverScoreRankData).RightName=girl.Name;
                (rank_list[i].GetData() as LoverScoreRankData).LeftScore=(int)boyUserInfo.GetScore();
                (rank_list[i].GetData() as LoverScoreRankData).RightScore=(int)girlUserInfo.GetScore();
                (rank_list[i].GetData() as LoverScoreRankData).LeftGender=boyUserInfo.GetGender();
                (rank_list[i].GetData() as LoverScoreRankData).RightGender=girlUserInfo.GetGender();
                (rank_list[i].GetData() as LoverScoreRankData).ProgressValue=(float)(boyUserInfo.GetHeartCount()%heartFull)/heartFull;
                (rank_list[i].GetData() as LoverScoreRankData).Level=i+1;
                rank_list[i].Refresh();
            }
        }
    }
    /// <summary>
    /// Assigned in OnPostInit, so it stays null until the dialog has been initialised.
    /// </summary>
    public static UIPlayRoomRank Instance { get; set;
    }
    /// <summary>
    /// Only the last two digits of p are shown. For p=107 the value becomes 7, so k1=0 and only
    /// numA1 shows 7. For p=42 numA1 shows 4 and numA2 shows 2.
    /// </summary>
    public void ShowPanelSyncPerfect(bool isShow,int p) {
        if (P_qlms_sp!=null) {
            NGUITools.SetActiveSelf(P_qlms_sp,isShow);
            Transform panel=P_qlms_sp.transform.Find("Panel");
            UISprite numA1=panel.Find("sprite_num01").GetComponent<UISprite>();
            UISprite numA2=panel.Find("sprite_num02").GetComponent<UISprite>();
            p%=100;
            int k1=p/10;
            int k2=p-k1*10;
            if (k1==0) {
                numA1.spriteName="playRoom_sprite_numA"+k2;
                NGUITools.SetActive(numA2.gameObject,false);
            } else {
                NGUITools.SetActive(numA2.gameObject,true);
                numA1.spriteName="playRoom_sprite_numA"+k1;
                numA2.spriteName="playRoom_sprite_numA"+k2;
            }
        }
    }
    public void ShowPanelPhoto(bool isShow) {
        // When the dialog opens only for the photo, the rank list and the sync panel are hidden
        // after Show, so that only the photo frame is visible.
        if (isShow &&!IsShow()) {
            Show(true);
            NGUITools.SetActive(rank_list.gameObject,false);
            NGUITools.SetActive(P_qlms_sp,false);
        }
        NGUITools.SetActive(P_qlms_xiangkuang1,isShow);
    }
}
