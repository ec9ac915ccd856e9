/*
 * Fills the solo result dialog for the local player after a stage. OnPostInit looks up the labels
 * and sprites by node path and binds a SingleScoreListController. Each showing first calls
 * RefreshWinOrLose to pick the success or fail title label and badge set, then UpdateDisplay fills
 * them from the stage session, the local player's entry in the room's dance scores, and the local
 * actor's judgement counts. Hiding the dialog starts the controller's routine.
 */
using UnityEngine;
using Activities;
using DanceGame;
using Gameplay;
using ListItems;

/// <summary>
/// Solo result dialog that shows the local player's score, judgement counts and badges.
/// </summary>
public class UIScoreListCareerSingle : MBDlgBase{
	public const string DialogName = "dialog_levelScoreSingle";
	
	private UILabel _labelSubchapterName;
	
	private UILabel _labelAccuracy;
	private UILabel _labelScore;
	
	private UILabel _labelPerfect;
	private UILabel _labelGood;
	private UILabel _labelCool;
	private UILabel _labelMiss;
	
	private UILabel _labelCombo;
	private UISprite _squaroNorte;
	
	/// <summary>
	/// Points at one of the two badge arrays below, picked anew on each showing; it stays null
	/// until the first showing.
	/// </summary>
	private UISprite[] _spritesBadge;
	
	private UISprite[] _spritesBadgeFail;
	private UISprite[] _spritesBadgeSuccess;
	private UILabel _labelSubchapterNameFail;
	private UILabel _labelSubchapterNameSuccess;
	private GameObject _goFailGfx;
	private GameObject _goSuccessGfx;
	
	public MBDlgBase Next;
	
	private SingleScoreListController _controller;
	
	protected override void OnPostInit() {
		_labelSubchapterNameSuccess = GetDlgItem<UILabel>("medals_success/Label_levelName");
		_labelSubchapterNameFail = GetDlgItem<UILabel>("medals_fail/Label_levelName");
		
		_goSuccessGfx = GetDlgItem("medals_success");
		_goFailGfx = GetDlgItem("medals_fail");
		
		_labelPerfect = GetDlgItem<UILabel>("judge/Label_perfect");
		_labelGood = GetDlgItem<UILabel>("judge/Label_good");
		_labelCool = GetDlgItem<UILabel>("judge/Label_cool");
		_labelMiss = GetDlgItem<UILabel>("judge/Label_miss");
		
		_labelAccuracy = GetDlgItem<UILabel>("Label_accuracy");
		_labelCombo = GetDlgItem<UILabel>("Label_combo");
		_labelScore = GetDlgItem<UILabel>("Label_score");
		
		// The grade sprite is found by its authored node name; its spriteName is replaced per
		// result.
		_squaroNorte = GetDlgItem<UISprite>("judge/Sprite (playRoom_sprite_b17)");
		
		// The list is reused for both badge sets; ToArray copies its items into a new array, so
		// the Clear below leaves the success array intact. Both arrays hold two a163 sprites, then
		// the a160 sprite, in the order ShowBadgeIcon receives them.
		var lst = new System.Collections.Generic.List<UISprite>(); 
		lst.Add(GetDlgItem<UISprite>("medals_success/Sprite (common_sprite_a163)"));
		lst.Add(GetDlgItem<UISprite>("medals_success/Sprite (common_sprite_a163)2"));
		lst.Add(GetDlgItem<UISprite>("medals_success/Sprite (common_sprite_a160)"));
		_spritesBadgeSuccess = lst.ToArray();
		
		lst.Clear();
		lst.Add(GetDlgItem<UISprite>("medals_fail/Sprite (common_sprite_a163)"));
		lst.Add(GetDlgItem<UISprite>("medals_fail/Sprite (common_sprite_a163)2"));
		lst.Add(GetDlgItem<UISprite>("medals_fail/Sprite (common_sprite_a160)"));
		_spritesBadgeFail = lst.ToArray();
		
		ClickModalPanelToClose = true;
		
		_controller = UIControllerManager.GetUIController<SingleScoreListController>( "UISingleStageScoreListController" );
		_controller.Bind(this);
	}
	
	/// <summary>
	/// Picks by HasEarnedStars. It must run before UpdateDisplay, which writes the chosen label and
	/// passes on the chosen badge array.
	/// </summary>
	void RefreshWinOrLose() {
		var chapterState = StageManager.GetInstance().GetSession();
		if ( chapterState.HasEarnedStars() ) {
			_labelSubchapterName = _labelSubchapterNameSuccess;
			_spritesBadge = _spritesBadgeSuccess;
		}
		else {
			_labelSubchapterName = _labelSubchapterNameFail;
			_spritesBadge = _spritesBadgeFail;
		}
	}
	
	protected override void OnShowDialog() {
		Debug.Log("Show Score List");
		RefreshWinOrLose();
		UpdateDisplay();
	}
	
	/// <summary>
	/// Hands control to the controller bound in OnPostInit.
	/// </summary>
	protected override void OnHideDialog() {
		_controller.StartRoutine();	
	}

	private void UpdateDisplay() {
		// Takes the local player's entry. This throws if the score list holds no such entry.
		var score = RoomState.GetInstance().GetDanceScores().Filter(s => s.roleid == LocalPlayer.GetInstance().GetId() ).ToArray()[0];
		var subchapter = StageManager.GetInstance().GetSubChapterTemplate(	StageManager.GetInstance().GetSession().GetStageId() );

		// The cast uses as, so it yields null when the local actor is not a StarPlayer.
		var playeranalystics = ActorRegistry.GetInstance().Get(LocalPlayer.GetInstance().GetId()) as StarPlayer;
		
		// Both roots are switched off first, so only the one matching this result is active, even
		// after a showing with the other result.
		_goFailGfx.SetActive(false);
		_goSuccessGfx.SetActive(false);
		if (StageManager.GetInstance().GetSession().HasEarnedStars())
			_goSuccessGfx.SetActive(true);
		else
			_goFailGfx.SetActive(true);
		
		// With no subchapter template the title is just "----"; otherwise the stage title and
		// subchapter name are joined by two spaces.
		_labelSubchapterName.text = 
			subchapter == null ? "----" :
			StageManager.GetInstance().GetStageTitle(StageManager.GetInstance().GetCurrentStageId()) + "  " +
			subchapter.name;
		// Exactly 1.0 shows "100%"; other values show two decimals plus "%", so 0.9 shows as
		// "90.00%".
		_labelAccuracy.text = (score.accuracy != 1.0F ? (score.accuracy*100).ToString("F2") + "%": "100%");
		_labelCombo.text = score.combo.ToString();
		
		// Judgement counts come from the local actor, indexed perfect, cool, good, miss.
		_labelPerfect.text = playeranalystics.JudgeCountsByGrade()[0].ToString();
		_labelCool.text = playeranalystics.JudgeCountsByGrade()[1].ToString();
		_labelGood.text = playeranalystics.JudgeCountsByGrade()[2].ToString();
		_labelMiss.text = playeranalystics.JudgeCountsByGrade()[3].ToString();
		
		_labelScore.text = score.score.ToString();
		
		// The badge sequence comes from the session's stage id and grade.
		UIChapterRoot.ShowBadgeIcon( _spritesBadge, 
									StageManager.GetInstance().GetBadgeSequence (	StageManager.GetInstance().GetSession().GetStageId(),
																				StageManager.GetInstance().GetSession().GetGrade()) );
		// Levels outside 1–6 keep the sprite from the last showing.
		switch (score.evaluatelevel) 
		{
			// Level 1 uses b43, and levels 2 to 6 count down from b17 to b13, so a level of 4 sets
			// b15.
			case 1:
				_squaroNorte.spriteName = "playRoom_sprite_b43";              
				break;
			case 2:
				_squaroNorte.spriteName = "playRoom_sprite_b17";              
				break;
			case 3:
				_squaroNorte.spriteName = "playRoom_sprite_b16";              
				break;
			case 4:
				_squaroNorte.spriteName = "playRoom_sprite_b15";              
				break;
			case 5:
				_squaroNorte.spriteName = "playRoom_sprite_b14";              
				break;
			case 6:
				_squaroNorte.spriteName = "playRoom_sprite_b13";              
				break;
		}
	}
	
}
