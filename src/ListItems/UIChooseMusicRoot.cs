/*
 * Builds and drives the song-selection dialog. OnPreInit creates the dialog; OnPostInit binds its
 * widgets and handlers, then registers this view both as the static Instance and with the
 * ChooseMusicController, and OnRelease and OnDestroy undo that. The controller holds the shared
 * state: musicSource, musicLevel, selectedMusicId and the free-play flag. This view reads that
 * state in UpdateUI and writes it back when a category, star or song is picked. Each such pick
 * leads to RefreshMusicList, which rebuilds the song list from the controller and scrolls to the
 * selection, while MusicItemMediator carries the per-song selection and favourite callbacks wired
 * to every row.
 */
using UnityEngine;
using System;
using System.Collections;
using ActivityControllers;
using System.Collections.Generic;
using Metadata;
using ListItems;
using Gameplay;
using DanceGame;

public class UIChooseMusicRoot : MBRootBase
{
   public const string DialogName = "dialog_chooseMusic";

   /// <summary>
   /// Set only once OnPostInit has bound every widget and cleared again in OnRelease, so callers
   /// see null until the dialog is usable.
   /// </summary>
   public static UIChooseMusicRoot Instance { get; private set; }

   #region 类字段

   private ChooseMusicController _controller;

   private MBDlgBase _dlgChooseMusic;
   private UIImageButton Button_confirm;
   private UIImageButton Button_close;
   /// <summary>
   /// Six difficulty stars; the checkbox at index i stands for musicLevel i + 1.
   /// </summary>
   private GameObject[] Checkbox_star;
   private UIListView list_category;
   private UIListView list_songs;
   private UIImageButton Button_left;
   private UIImageButton Button_right;
   private UIListView list_mode;

   private UISprite spriteMode;

   private GameMode mode;

   #endregion

   /// <summary>
   /// Localised texts for the confirm button and the two header labels, chosen by play mode in
   /// UpdateUI.
   /// </summary>
   CommonString _config = Config.Item<CommonString>();

   #region 类方法

   /// <summary>
   /// Detaches from the controller even if OnRelease never ran, so the controller is told to drop
   /// this view before it is destroyed.
   /// </summary>
   void OnDestroy()
   {
      _controller.SetChooseMusicRoot(null);
   }

   /// <summary>
   /// The dialog must exist before OnPostInit, because _InitDlg looks up every widget inside it.
   /// </summary>
   protected override void OnPreInit()
   {
      _controller = UIControllerManager.GetUIController<ChooseMusicController>("UIChooseMusicController");
      this._CreateUIDialog();
   }

   protected override void OnPostInit()
   {
      this._InitUIComponent();
      this._RegisterEvent();
      // Runs before Instance is set; UpdateUI does nothing while the dialog is hidden.
      this.UpdateUI();
      Instance = this;
      _controller.SetChooseMusicRoot(this);
   }

   protected override void OnRelease()
   {
      Instance = null;
      _controller.SetChooseMusicRoot(null);
   }

   /// <summary>
   /// Only acts while the dialog is shown. In free play the labels invite a choice; otherwise they
   /// name the current difficulty and mode and the button reads as audition.
   /// </summary>
   public void UpdateUI()
   {
      if (_dlgChooseMusic.IsShow())
      {
         var buttonlabel = Button_confirm.transform.Find("Label_chooosDifficulty").GetComponent<UILabel>();

         var label1 = _dlgChooseMusic.GetDlgItem<UILabel>("Label_chooosDifficulty");
         var label2 = _dlgChooseMusic.GetDlgItem<UILabel>("Label_chooosMode");

         if (_controller.IsFreePlayMode())
         {
            buttonlabel.text = _config.confirm_select;
            label1.text = _config.choose_difficulty;
            label2.text = _config.choose_mode;
         }
         else
         {
            buttonlabel.text = _config.audition;
            label1.text = _config.current_difficulty;
            label2.text = _config.current_mode;
         }

         // Replays a click on the star for the stored level, e.g. musicLevel 3 clicks
         // Checkbox_star[2]; musicLevel must lie in 1..6 or the index falls outside the array.
         this.OnClickStar(this.Checkbox_star[_controller.musicLevel - 1]);
         this.RefreshMusicList();

         spriteMode.spriteName = _controller.GetCurrentGameModeDescription();
      }
   }

   public bool IsShow()
   {
      return _dlgChooseMusic != null && _dlgChooseMusic.IsShow();
   }

   /// <summary>
   /// Returns false and does nothing if the dialog was never created. UpdateUI runs after every
   /// show or hide but skips its work when hiding.
   /// </summary>
   public bool Show(bool isShow)
   {
      if (_dlgChooseMusic != null)
      {
         _dlgChooseMusic.Show(isShow);
         if (isShow)
         {
            PlayerGuideManager.Instance().TryTriggerEvent("OpenMusicList");
         }
         this.UpdateUI();
         return true;
      }

      return false;
   }

   /// <summary>
   /// Leaves _dlgChooseMusic null when creation fails; IsShow and Show check for that null.
   /// </summary>
   private void _CreateUIDialog()
   {
      // dialog background
      GameObject retObj = this.CreateDialog<MBDlgBase>(DialogName);
      if (retObj != null)
      {
         _dlgChooseMusic = retObj.GetComponent<MBDlgBase>();
         _dlgChooseMusic.RecieveBackButtonMessage = true;
      }
   }

   private void _InitUIComponent()
   {
      this._InitDlg();
   }

   private void _InitDlg()
   {
      if (_dlgChooseMusic != null)
      {
         this.Button_confirm = _dlgChooseMusic.GetDlgItem<UIImageButton>("Button_confirm");
         this.Button_close = _dlgChooseMusic.GetDlgItem<UIImageButton>("Button_close");
         // Stars are found by name as Checkbox_star1 to Checkbox_star6 and stored at index 0 to 5.
         this.Checkbox_star = new GameObject[6] ;
         for (int i = 1; i <= this.Checkbox_star.Length; i++)
         {
            this.Checkbox_star[i - 1] = _dlgChooseMusic.GetDlgItem("Checkbox_star" + i);
         }

         this.list_category = _dlgChooseMusic.GetDlgItem<UIListView>("list_category");
         list_category.DefaultItemType = "item_category";
         list_category.SetPrefabType<UIMusicGroupItem>("item_category");
         list_category.SetMediator<MusicSelectionProxy>();

         // Categories are filled as soon as list_category is configured; list_songs is only set up
         // here and filled later by RefreshMusicList.
         this._InitGroup();

         this.list_songs = _dlgChooseMusic.GetDlgItem<UIListView>("list_songs");
         this.list_songs.DefaultItemType = "item_songs";
         this.list_songs.SetPrefabType<UIMusicItem>("item_songs");
         this.list_songs.SetMediator<MusicItemMediator>();

         spriteMode = _dlgChooseMusic.GetDlgItem<UISprite>("Sprite_mode");
      }
   }

   /// <summary>
   /// Clears and refills the category tabs in a fixed order (All, New, Favorite, DLC, LA, All_In),
   /// each wired to onchecked so that picking one changes the controller's source.
   /// </summary>
   void _InitGroup()
   {
      list_category.RemoveAll();

      var proxy = list_category.AddItem(new MusicGroupData(MusicGroup.All));
      (proxy.GetHandler() as MusicSelectionProxy).SelectionChanged = onchecked;

      proxy = list_category.AddItem(new MusicGroupData(MusicGroup.New));
      (proxy.GetHandler() as MusicSelectionProxy).SelectionChanged = onchecked;

      proxy = list_category.AddItem(new MusicGroupData(MusicGroup.Favorite));
      (proxy.GetHandler() as MusicSelectionProxy).SelectionChanged = onchecked;

      proxy = list_category.AddItem(new MusicGroupData(MusicGroup.DLC));
      (proxy.GetHandler() as MusicSelectionProxy).SelectionChanged = onchecked;

      proxy = list_category.AddItem(new MusicGroupData(MusicGroup.LA));
      (proxy.GetHandler() as MusicSelectionProxy).SelectionChanged = onchecked;

      proxy = list_category.AddItem(new MusicGroupData(MusicGroup.All_In));
      (proxy.GetHandler() as MusicSelectionProxy).SelectionChanged = onchecked;    
   }

   /// <summary>
   /// Ignores unchecks and re-selection of the current category, so the song list is rebuilt only
   /// when musicSource actually changes.
   /// </summary>
   void onchecked(ListItemProxy proxy, bool state)
   {
      if (state && _controller.musicSource != (proxy.GetItemData() as MusicGroupData).Category)
      {
         _controller.musicSource = (proxy.GetItemData() as MusicGroupData).Category;

         Debug.Log("Change Music Group To " + _controller.musicSource);
         RefreshMusicList();
      }
   }

   /// <summary>
   /// Handlers are added with += and this runs once, from OnPostInit; the mode button does nothing
   /// outside free play.
   /// </summary>
   private void _RegisterEvent()
   {
      UIEventListener.Get(Button_close.gameObject).onClick += (g) => this.Show(false);
      UIEventListener.Get(Button_confirm.gameObject).onClick += OnClickConfirm;
      _dlgChooseMusic.GetEventHandler("Button_selectMode").onClick += (g) =>
      {
         if (!_controller.IsFreePlayMode())
         {
            return;
         }
         _controller.ShowGameModeSelector();
      };
      foreach (GameObject go in this.Checkbox_star)
      {
         UIEventListener.Get(go).onClick += this.OnClickStar;
      }

      // Assigned rather than added, replacing any earlier hide handler on the dialog.
      _dlgChooseMusic.EventDialogHide = (dlg) => 
      {
         PlayerGuideManager.Instance().TryTriggerEvent("CloseMusicList");
      };
   }

   /// <summary>
   /// In free play it sends the chosen mode, stores it in the room state, starts the first
   /// available song and closes the dialog. In either mode, if a song is selected, that song's uid
   /// then goes to the background player to add or play.
   /// </summary>
   private void OnClickConfirm(GameObject go)
   {
      if (_controller.IsFreePlayMode())
      {
         RequestSender.SendChooseMode(_controller.GetGameMode());

         RoomState.GetInstance().SetGameMode(_controller.GetGameMode());

         _controller.PlayFirstAvailableMusic();

         this.Show(false);
      }

      if (_controller.selectedMusicId > 0)
      {
         // Looks the selected songid up in the controller's current list to obtain its uid.
         MusicInfo sitem = ExtendedEnumerable.FirstOrDefault(_controller.GetMusicList(), m => m.songid == _controller.selectedMusicId, default(MusicInfo));
         BackgroundMusicPlayer.Instance().AddOrPlayTrack(sitem.uid, false);
      }
   }

   /// <summary>
   /// Maps the clicked object back to its star index and ignores unknown objects. Stars at or above
   /// the room's maximum difficulty are only unchecked: with a maximum of 4, stars 5 and 6 (index 4
   /// and 5) refuse. All stars up to the index are then checked, giving a filled bar, and the guide
   /// event names the level.
   /// </summary>
   private void OnClickStar(GameObject go)
   {
      int index = Array.IndexOf(this.Checkbox_star, go);

      if(index == -1)
      {
         return;
      }

      if (index >= RoomState.GetInstance().GetMusicMaxDifficulty())
      {
         go.GetComponent<UICheckbox>().isChecked = false;
      }
      else
      {
         if (_controller.IsFreePlayMode())
         {
            if (_controller.musicLevel != index + 1)
            {
               // In free play a different star becomes musicLevel index + 1 and the song list is
               // rebuilt for that level.
               _controller.musicLevel = index + 1;
               RefreshMusicList();
            }
         }
         else
         {
            // Outside free play the difficulty cannot change, so the bar is redrawn for the stored
            // level instead of the clicked star.
            index = _controller.musicLevel - 1;
         }

         for (int i = 0; i < this.Checkbox_star.Length; ++i)
         {
            this.Checkbox_star[i].GetComponent<UICheckbox>().isChecked = i <= index;
         }

         PlayerGuideManager.Instance().TryTriggerEvent("SelectMusicHardship" + (index + 1));
      }
   }

   /// <summary>
   /// Rebuilds list_songs from the controller's list. The row whose songid equals selectedMusicId
   /// is marked, and if none matches, the first row is marked instead. With an empty list nothing
   /// is selected, selectedMusicId is reset to 0 and confirm is disabled.
   /// </summary>
   void RefreshMusicList()
   {
      var songlist = _controller.GetMusicList();
      
      var selected = default(ListItemProxy);
      
      list_songs.RemoveAll();

      if (ExtendedEnumerable.Count(songlist) > 0)
      {
         Debug.Log("Selected: " + _controller.selectedMusicId);

         // Songids already added, so repeated entries in the controller's list appear only once.
         List<int> songids = new List<int>();

         foreach (var item in songlist)
         {
            if (!songids.Contains(item.songid))
            {
               var tmp = list_songs.AddItem<MusicCoverLoader>(new MusicItem(item) { isChoose = item.songid == _controller.selectedMusicId });

               var proxy = tmp.GetHandler() as MusicItemMediator;

               proxy.ItemSelectedCallback = OnSelectUIItem;
               proxy.CollectionCallback = OnCollectionMusic;

               if (item.songid == _controller.selectedMusicId)
               {
                  selected = tmp;
               }

               songids.Add(item.songid);
            }
         }

         if(selected == null)
         {
            // The fallback marks the first row visually; selectedMusicId itself is not changed
            // here.
            selected = list_songs[0];

            (selected.GetItemData() as MusicItem).isChoose = true;

            (selected.GetItemData() as MusicItem).Refresh();
         }
      }

      if (selected != null)
      {
         StartCoroutine(__springToSelected(selected));
      }
      else
      {
         _controller.selectedMusicId = 0;
      }

      Button_confirm.isEnabled = (selected != null);
   }

   /// <summary>
   /// Scrolling is deferred two frames after RemoveAll and AddItem instead of running in the same
   /// frame.
   /// </summary>
   IEnumerator __springToSelected(ListItemProxy selected)
   {
      yield return null;
      yield return null;
      
      list_songs.SpringTo(selected, 0f, 0f, 10f, false, false);
   }

   /// <summary>
   /// Only a check on a different song updates selectedMusicId; unchecks are ignored, so the last
   /// checked song stays selected.
   /// </summary>
   void OnSelectUIItem(MusicInfo item, bool ischecked)
   {
      if (_controller.selectedMusicId != item.songid && ischecked)
      {
         _controller.selectedMusicId = item.songid;
      }
   }

   /// <summary>
   /// Asks the controller to change the favourite state only when it differs from what SongLookup
   /// reports, so no redundant request is sent.
   /// </summary>
   void OnCollectionMusic(MusicItem item, bool isEnable)
   {
      if (SongLookup.IsCollection(item.song.songid) != isEnable)
      {
         _controller.ApplyMusicCollection(item.song.songid, isEnable);
      }
   }

   /// <summary>
   /// 通知显示/隐藏曲目. 
   /// </summary>
   /// <param name="uid">通知的曲目uid.</param>
   /// <param name="isadd">==true 添加 ==false 删除</param>
   public void OnCollection(int uid, bool isadd)
   {
      var song = SongLookup.GetTotalSongInfo(uid);

      // Only the Favorite view is touched. An added song becomes an unselected row at the end,
      // built from a MusicInfo that carries only the songid; removal drops the rows whose songid
      // matches.
      if(_controller.musicSource != MusicGroup.Favorite)
      {
         return;
      }

      if (isadd)
      {
         var item = new MusicInfo();
         item.songid = song.SongId;
         var proxy = this.list_songs.AddItem<MusicCoverLoader>(new MusicItem(item)).GetHandler() as MusicItemMediator;
         proxy.ItemSelectedCallback = OnSelectUIItem;
         proxy.CollectionCallback = OnCollectionMusic;
      }
      else
      {
         for (int i = 0; i < this.list_songs.Length; ++i)
         {
            if ((this.list_songs[i].GetItemData() as MusicItem).song.songid == song.SongId)
            {
               this.list_songs.RemoveAtOnce(i);
            }
         }
      }
   }

   #endregion
}

namespace ListItems
{
   /// <summary>
   /// Per-row handler for list_songs; RefreshMusicList and OnCollection fill both callbacks on each
   /// row.
   /// </summary>
   public class MusicItemMediator : global::DanceGame.ItemMediator
   {
      public MusicItemMediator.ItemSelectedHandler ItemSelectedCallback;
      public MusicItemMediator.CollectionHandler CollectionCallback;

      public delegate void ItemSelectedHandler(global::Gameplay.MusicInfo item, bool ischecked);

      public delegate void CollectionHandler(MusicItem item, bool isEnable);
   }
}
