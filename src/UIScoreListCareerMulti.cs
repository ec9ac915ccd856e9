/*
 * Shows the multiplayer stage result dialog: the stage title, success or fail medals with badges,
 * a total or per-type score, and a table of every player's dance score ranked by score. OnPostInit
 * caches dialog items and binds the controller. Each OnShowDialog picks the success or fail label
 * and badge set, refills the table and resets a countdown. In leisure rooms Update counts down and
 * hides the dialog, while other rooms show a continue hint instead; hiding starts the controller's
 * routine. Per-type score text is built from the lines of the Label_scoreDesc text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using LANRAREL.Rpcdata;
using Activities;
using Gameplay;
using ListItems;

public class UIScoreListCareerMulti : MBDlgBase {
	public const string DialogName = "dialog_levelScoreMulti";
	
	private UILabel _labelCountDown;
	
	private UILabel _labelScore;
	private UILabel _labelName;
	
	private GameObject _goFailGfx;
	private GameObject _goSuccessGfx;
	
	private UISprite[] _spritesMedal;
	private UIListView _listScore;
	
	public MBDlgBase Next;
	private GameObject _goClickHint;
	
	private GameObject _goCountDownHint;
	
	private UISprite[] _spritesBadgeFail;
	private UISprite[] _spritesBadgeSuccess;
	private UILabel _labelSubchapterNameFail;
	private UILabel _labelSubchapterNameSuccess;
	
	private string[] _scoreDescConf;
	
	private float countDown;
	
	private MultiScoreListController _controller;
	
	protected override void OnPostInit() {
		_labelCountDown = GetDlgItem<UILabel>("Label_returnTime");
		
		_labelSubchapterNameSuccess = GetDlgItem<UILabel>("medals_success/Label_levelName");
		_labelSubchapterNameFail = GetDlgItem<UILabel>("medals_fail/Label_levelName");
		
		_labelScore = GetDlgItem<UILabel>("Label_scoreAll");

		if ( GetDlgItem<UILabel>("Label_scoreDesc") != null )
			_scoreDescConf = GetDlgItem<UILabel>("Label_scoreDesc").text.Split('\n');
		
		_goSuccessGfx = GetDlgItem("medals_success");
		_goFailGfx = GetDlgItem("medals_fail");
		
		// The success and fail badge sets each hold three sprites in the same order.
		var lst = new List<UISprite>(); 
		lst.Add(GetDlgItem<UISprite>("medals_success/Sprite (common_sprite_a163)"));
		lst.Add(GetDlgItem<UISprite>("medals_success/Sprite (common_sprite_a163)2"));
		lst.Add(GetDlgItem<UISprite>("medals_success/Sprite (common_sprite_a160)"));
		_spritesBadgeSuccess = lst.ToArray();
		
		lst.Clear();
		lst.Add(GetDlgItem<UISprite>("medals_fail/Sprite (common_sprite_a163)"));
		lst.Add(GetDlgItem<UISprite>("medals_fail/Sprite (common_sprite_a163)2"));
		lst.Add(GetDlgItem<UISprite>("medals_fail/Sprite (common_sprite_a160)"));
		_spritesBadgeFail = lst.ToArray();
		
		_goClickHint = GetDlgItem("Label_continue");
		// The countdown hint is the parent object of the countdown label.
		_goCountDownHint = _labelCountDown.transform.parent.gameObject;
		
		_listScore = GetDlgItem<UIListView>("list_playerScore");
		_listScore.DefaultItemType = "item_playerScore";
		_listScore.SetPrefabType<UIMultiCareerScoreItem>("item_playerScore");
		_listScore.Controller = this;
		
		ClickModalPanelToClose = true;
		
		_controller = UIControllerManager.GetUIController<MultiScoreListController>( "UIMultiStageScoreListController" );
		_controller.Bind(this);
	}
	
	/// <summary>
	/// Must run before the title and badges are set, because it chooses which label and sprite set
	/// they use.
	/// </summary>
	void RefreshWinOrLose() {
		var chapterState = StageManager.GetInstance().GetSession();
		if ( chapterState.HasEarnedStars() ) {
			_labelName = _labelSubchapterNameSuccess;
			_spritesMedal = _spritesBadgeSuccess;
		}
		else {
			_labelName = _labelSubchapterNameFail;
			_spritesMedal = _spritesBadgeFail;
		}
	}
	
	protected override void OnShowDialog() {
		RefreshWinOrLose();
		Next = null;
		var chapterState = StageManager.GetInstance().GetSession();
		var chapterManager = StageManager.GetInstance();
		
		var subchapter = StageManager.GetInstance().GetSubChapterTemplate( chapterState.GetStageId() );
		_labelName.text = chapterManager.GetStageTitle(chapterState.GetStageId()) + " " + 
						(subchapter != null ? subchapter.name : "----");
		
		_goFailGfx.SetActive(false);
		_goSuccessGfx.SetActive(false);
		if ( chapterState.HasEarnedStars() )
			_goSuccessGfx.SetActive(true);
		else
			_goFailGfx.SetActive(true);

		// Per-type scores replace the single score and hide the score title.
		if ( chapterState.gameScores.Count > 0 )
		{
			if ( GetDlgItem("medals_success/Label_scoreTitle") != null ) {
				NGUITools.SetActive(GetDlgItem("medals_success/Label_scoreTitle"), false);
			}
			_labelScore.text = FormatScoreResult( chapterState.gameScores );
		}
		else
		{
			if ( GetDlgItem("medals_success/Label_scoreTitle") != null ) {
				NGUITools.SetActive(GetDlgItem("medals_success/Label_scoreTitle"), true);
			}
			_labelScore.text = chapterState.GetScore().ToString();
		}
		
		// A negative result grade means none is tracked, so the grade is used for the badge
		// sequence instead.
		UIChapterRoot.ShowBadgeIcon( _spritesMedal, chapterManager.GetBadgeSequence(chapterState.GetStageId(), (chapterState.GetResultGrade() >= 0 ? chapterState.GetResultGrade() : chapterState.GetGrade())) );
		_listScore.RemoveAll();

		_goClickHint.SetActive(RoomState.GetInstance().GetRoomKind() != PlayerRole.Leisure);
		_goCountDownHint.SetActive(RoomState.GetInstance().GetRoomKind() == PlayerRole.Leisure);
		
		// Sorts the room's score list in place, highest score first. Math.Sign turns the
		// difference into -1, 0 or 1.
		RoomState.GetInstance().GetDanceScores().Sort((PlayerDanceScore s1, PlayerDanceScore s2) => {
			return Math.Sign(s2.score - s1.score);
		});
	
		foreach ( var score in RoomState.GetInstance().GetDanceScores() ) {
			// The player name is looked up by role id, and the row is marked as self when the role
			// id equals the local player's id.
			_listScore.AddItem(new ScoreItemData {
				PerfectCount = score.perfect_number,
				CoolCount = score.cool_number,
				GoodCount = score.good_number,
				MissCount = score.miss_number,
				Score = (int)score.score,
				Accuracy = score.accuracy,
				EvaluateLevel = score.evaluatelevel,
				RoleId = score.roleid,
				Combo = (int)score.combo,
				PlayerName = NoteRegistry.GetInstance().GetPlayer(score.roleid).Name,
				IsSelf = score.roleid == LocalPlayer.GetInstance().GetId()
			});
		}

		// Start value for the leisure-room countdown. The label shows its ceiling, so it first
		// reads 11.
		countDown = 10.9f;
	}
		
	protected override void OnHideDialog() {
		_controller.StartRoutine();
	}
	
	private string GetTotalScoreDescString(int type) {
		// Returns empty for negative types or when no format line exists; for example, type 1
		// needs at least four lines.
		if (type < 0 || _scoreDescConf == null || _scoreDescConf.Length <= type + 2)
			return string.Empty;
		return _scoreDescConf[type+2];
	}
	
	private string GetTotalScoreSeparetor()  {
		// Defaults to a comma when no description lines were read.
		if (_scoreDescConf == null || _scoreDescConf.Length < 1)
			return ",";
		return _scoreDescConf[0];
	}
	
	private string GetColorString(bool passed) {
		var idx = passed ? 1 : 2;
		if (_scoreDescConf == null || _scoreDescConf.Length <= idx)
			return string.Empty;
		return _scoreDescConf[idx];
	}
	
	private double TransformScoreResult(int type, double value) {
		Debug.Log("Type:"+type+", valuepre="+value);
		// Values of type 7 are multiplied by 100, e.g. 0.85 becomes 85; other types pass through
		// unchanged.
		if (type == 7) {
			value *= 100;
		}
		
		Debug.Log("Type:"+type+", valueafter="+value);
		return value;
	}
	
	private string FormatScoreResult(Dictionary<int, StageManager.StageSession.GameScore> score) {
		var builder = new StringBuilder();
		Metadata.ChapterConfig chaptConfig = Metadata.Config.Item<Metadata.ChapterConfig>();
		// Each entry becomes its color prefix, then the value (through the type's format when one
		// exists), then the NGUI "[-]" color end tag, then the separator.
		foreach (var s in score) {
			var desc = GetTotalScoreDescString(s.Key);
			var value = TransformScoreResult(s.Key, s.Value.score);
			
			builder.Append(GetColorString(s.Value.is_passed));
			if (string.IsNullOrEmpty(desc))
				builder.Append(value.ToString());
			else
				builder.AppendFormat(desc,value);
			builder.Append("[-]");
			
			builder.Append(GetTotalScoreSeparetor());
		}
		// Trims the trailing separator. With an empty dictionary the builder is empty and nothing
		// is removed.
		if (builder.Length > GetTotalScoreSeparetor().Length) {
			builder.Remove(builder.Length-GetTotalScoreSeparetor().Length, GetTotalScoreSeparetor().Length);
		}
		return builder.ToString();
	}
	
	void Update() {
		// Only leisure rooms count down and close the dialog on their own, and only once the
		// dialog is ready.
		if ( IsReady && RoomState.GetInstance().GetRoomKind() == PlayerRole.Leisure ) {
			countDown -= Time.deltaTime;
			_labelCountDown.text = Mathf.Ceil(countDown).ToString();
			if (countDown < 0.0f)
				Show(false);
		}
	}
}
