/*
 * Drives the music selection screen. It keeps the chosen game mode, selected music id, difficulty
 * level and music source, and derives the visible song list from them through SongLookup. Server
 * replies for getting, adding and removing favourite songs arrive through MessageBus handlers
 * registered in the constructor. On a zero retcode these update SongLookup, and the add and remove
 * replies also notify the UI root. Changing the mode checks the selected song against the new
 * list, and SetShown fetches the UI root before BootComponent seeds the mode and level from
 * RoomState.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

using DanceGame;
using Gameplay;
using ListItems;

namespace ActivityControllers{
internal class ChooseMusicController : ControllerBase {
	
	private UIChooseMusicRoot uiChooseMusicRoot;
	
	private Metadata.GameMode gameMode;
	public Metadata.GameMode GetGameMode() { return gameMode; }
	private void SetGameMode(Metadata.GameMode mode) { gameMode = mode; }
	
	public int selectedMusicId;
	public int musicLevel = 1;
	public MusicGroup musicSource;
	
	public ChooseMusicController(string name):base(name)
	{
		// Each reply type is routed by command type to its handler under this controller's name.
		MessageBus.Register(name, LANRAREL.MusicCollectionGet_Re.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnCollectionGot));
		MessageBus.Register(name, LANRAREL.MusicCollectionAdd_Re.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnCollectionAdded));
		MessageBus.Register(name, LANRAREL.MusicCollectionRemove_Re.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnCollectionRemoved));
		SetMode(false);
		if(WaitRoomWorld.Instance() != null) 
			WaitRoomWorld.StopDance();
	}
	
	public override IEnumerator CreateRoutine() {
		return DialogManager.Instance().EnsureUI(typeof(UIChooseMusicRoot));
	}
	public void StartRoutine()
	{
		DialogManager.Instance().GetUI(typeof(UIChooseMusicRoot), new Action<Component>(ShowChooseMusicRoot));		
	}
	public void Name()
	{
		if(uiChooseMusicRoot != null) 
			uiChooseMusicRoot.UpdateUI();
	}
	public void OnMusicCollectionChanged(int id, bool flag)
	{
		if(uiChooseMusicRoot != null) {
			UnityEngine.Debug.Log("OnCollection musicid=" + id);
			uiChooseMusicRoot.OnCollection(id, flag);
		}
	}
	
	/// <summary>
	/// A successful reply replaces the whole favourites set with the returned ids. Every handler
	/// returns true whatever the retcode.
	/// </summary>
	private bool OnCollectionGot(LANRAREL.Command command)
	{
		LANRAREL.MusicCollectionGet_Re re = (LANRAREL.MusicCollectionGet_Re)command;
		if(re.retcode == 0)
			SongLookup.SetCollection(re.musicids);
		return true;
	}

	private bool OnCollectionAdded(LANRAREL.Command command)
	{
		LANRAREL.MusicCollectionAdd_Re re = (LANRAREL.MusicCollectionAdd_Re)command;
		if(re.retcode == 0) {
			SongLookup.SetCollection(re.musicid, true);
			OnMusicCollectionChanged(re.musicid, true);
		}
		return true;
	}

	/// <summary>
	/// One removal reply can carry several ids, and each one is cleared and passed to the UI
	/// separately.
	/// </summary>
	private bool OnCollectionRemoved(LANRAREL.Command command)
	{
		LANRAREL.MusicCollectionRemove_Re re = (LANRAREL.MusicCollectionRemove_Re)command;
		if(re.retcode == 0) {
			foreach(int id in re.musicids) {
				SongLookup.SetCollection(id, false);
				OnMusicCollectionChanged(id, false);
			}
		}
		return true;
	}
	
	public string GetGameModeTitle(Metadata.GameMode mode) 
	{
		return  ModeVisualCatalog.Instance().GetName(mode);
	}
	
	public string GetGameModeSubtitle(Metadata.GameMode mode)
	{
		return ModeVisualCatalog.Instance().GetCover(mode);
	}

	/// <summary>
	/// Changing the mode re-checks the selection against the new list. For example, if song 12 was
	/// selected and the new mode's list lacks it, the first entry with a negative id is selected
	/// and the invalid-mode popup is shown. With no positive selection, that negative-id entry is
	/// taken silently. Name then refreshes the UI.
	/// </summary>
	public void ChangeGameMode(Metadata.GameMode mode)
	{
		if(GetGameMode() != mode)
		{
			SetGameMode(mode);
			int oldmp3id = selectedMusicId;
			MusicInfo[] musics = ExtendedEnumerable.ToArray(GetMusicList());
			if (oldmp3id > 0)
			{
				if (!ExtendedEnumerable.Any(musics, m => m.MusicId == oldmp3id))
				{
					selectedMusicId = Array.Find(musics, m => m.MusicId < 0).MusicId;
					SysMessageController.Popup(Metadata.Config.Item<Metadata.MusicString>().invalid_music_mode);
				}
			}
			else
			{
				selectedMusicId = Array.Find(musics, m => m.MusicId < 0).MusicId;
			}
			Name();
		}
	}
	/// <summary>
	/// Returns the display title of the current game mode.
	/// </summary>
	public string IsReady()
	{
		return GetGameModeTitle(GetGameMode());
	}
	public string GetCurrentGameModeDescription()
	{
		return ModeVisualCatalog.Instance().GetSprite(GetGameMode());
	}
	/// <summary>
	/// Opens a select list with one item per game mode RoomState offers, with the current mode
	/// preselected. Every item is accepted, and a confirmed choice goes to ChangeGameMode.
	/// </summary>
	public void ShowGameModeSelector()
	{
		SelectListController ui = UIControllerProvider.GetCoveredSelect();
		ui.Show(
			Metadata.Config.Item<Metadata.CoverSelectConfig>().gameModeSelect,
			ExtendedEnumerable.MapTo(RoomState.GetAvailableGameModes(), mode => new SelectListController.SelectItem() { Value = mode, Title = ModeVisualCatalog.Instance().GetCover(mode) }),
			GetGameMode(),
			OnGameModeSelected,
			obj => true
		);
	}
	public void OnGameModeSelected(object obj, bool isOk)
	{
		if(isOk && obj != null)
			ChangeGameMode((Metadata.GameMode)obj);
	}
	
	/// <summary>
	/// When hide is true, the UI is fetched asynchronously and BootComponent shows it. Otherwise an
	/// existing root gets Show(false). It always returns true.
	/// </summary>
	public bool SetShown(bool hide)
	{
		SetMode(hide);
		if (hide)
		{
			DialogManager.Instance().GetUI(typeof(UIChooseMusicRoot), new Action<Component>(BootComponent));
		}
		else if (uiChooseMusicRoot != null)
		{
			uiChooseMusicRoot.Show(hide);
		}
		return true;
	}
	
	private void ShowChooseMusicRoot(Component com)
	{
		uiChooseMusicRoot.Show(true);
	}
	
	public void OnHostHidden(UnityEngine.GameObject obj)
	{
		SetShown(false);
	}
  
	/// <summary>
	/// Seeds the mode and default difficulty from RoomState before showing, so the list reflects
	/// the room's current settings.
	/// </summary>
	private void BootComponent(Component com) 
	{
		if(uiChooseMusicRoot != null)
		{
			SetGameMode(RoomState.GetInstance().GetGameMode());
			musicLevel = RoomState.GetInstance().GetDefaultMusicDifficulty();
			uiChooseMusicRoot.Show(true);			
		}
	}
	
	public bool IsUIShowing()
	{
		return IsView;
	}
	
	private bool IsView
	{
		get
		{
			return uiChooseMusicRoot != null && uiChooseMusicRoot.IsShow();
		}
	}
	
	private void SetMode(bool hide)
	{
	}
	
	public void SetChooseMusicRoot(UIChooseMusicRoot root)
	{
		uiChooseMusicRoot = root;
		if(uiChooseMusicRoot == null) 
			Ready = false;
		else
			Ready = true;
	}

	
	public IEnumerable<MusicInfo> GetMusicList()
	{
		return SongLookup.GetMusicList(musicSource, GetGameMode(), musicLevel);
	}
	
	/// <summary>
	/// Only outside an active game and the result phase, the entry matching selectedMusicId is
	/// looked up and its EntrySubTable and musicLevel are passed to the wait room.
	/// </summary>
	public void PlayFirstAvailableMusic()
	{
        if (!RoomState.GetInstance().IsActiveGame()
            && !RoomState.GetInstance().IsResultPhase())
			WaitRoomWorld.SwitchRoomSlot(ExtendedEnumerable.FirstOrDefault(GetMusicList(), m => m.MusicId == selectedMusicId, default(MusicInfo)).EntrySubTable, musicLevel);
	}
	
	/// <summary>
	/// True only in a FreePlay room that is neither in play nor showing results.
	/// </summary>
	public bool IsFreePlayMode()
	{
        return RoomState.GetInstance().GetRoomKind() == PlayerRole.FreePlay
            && !RoomState.GetInstance().IsActiveGame()  
            && !RoomState.GetInstance().IsResultPhase();
	}
	
	public void ApplyMusicCollection(int id, bool flag)
	{
		if(WaitRoomWorld.Instance() != null)
		{
			WaitRoomWorld.SetLocked(id, flag);
		}
	}
}
}
