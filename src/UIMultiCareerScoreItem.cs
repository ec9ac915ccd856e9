/*
 * Renders one row of the multiplayer score table from a ScoreItemData. On each update it caches
 * its child labels and sprites, fills them from the data, and shows either the own-score mark or
 * the follow button. It then picks a judgement sprite from the grade level and a rank sprite from
 * the row's position. The follow button reads the row's current data when clicked, so it acts on
 * whatever role the row holds at that moment.
 */
using UnityEngine;
using DanceGame;
using ListItems;

internal class UIMultiCareerScoreItem : UIListItemBase {
	private UILabel _labelAccuracy;
	private UILabel _labelCombo;
	
	private UILabel _labelCool;
	private UILabel _labelGood;
	private UILabel _labelMiss;
	private UILabel _labelPerfect;
	
	private UILabel _labelName;
	private UILabel _labelScore;
	
	private UISprite _spriteResult;
	private UISprite _squaroNornk;
	
	private UISprite _spriteMyMark;
	private GameObject _goButtonFollow;
	
	private void FindCtrl() {
		// Lookup runs only while _labelAccuracy is unset, so later updates reuse the cached
		// references and the click handler is assigned once.
		if (_labelAccuracy == null) {
			_labelAccuracy = transform.Find("Label_accuracy").GetComponent<UILabel>();
			_labelCombo = transform.Find("Label_combo").GetComponent<UILabel>();
			
			_labelCool = transform.Find("Label_cool").GetComponent<UILabel>();
			_labelGood = transform.Find("Label_good").GetComponent<UILabel>();
			_labelMiss = transform.Find("Label_miss").GetComponent<UILabel>();
			_labelPerfect = transform.Find("Label_perfect").GetComponent<UILabel>();
			
			_labelName = transform.Find("Label_playerName").GetComponent<UILabel>();
			_labelScore = transform.Find("Label_score").GetComponent<UILabel>();
			
			_spriteResult = transform.Find("Sprite_judge").GetComponent<UISprite>();
			_squaroNornk = transform.Find("Spritec_rank").GetComponent<UISprite>();
			
			_spriteMyMark = transform.Find("Sprite_myScoreMark").GetComponent<UISprite>();
			
			_goButtonFollow = transform.Find("Button_follow").gameObject;
			UIEventListener.Get(_goButtonFollow).onClick = OnFollow;
		}
	}

	/// <summary>
	/// A click is ignored when the row's current data is not a ScoreItemData.
	/// </summary>
	void OnFollow( GameObject go ) {
		var proxy = Proxy.GetData() as ScoreItemData;
		if ( proxy != null ) {
			FriendActionHelper.Follow(proxy.RoleId);
		}
	}
	
	protected override void OnUpdateItem(ListItemData data) {
		var proxy = data as ScoreItemData;
		if ( proxy != null )
		{
			FindCtrl();
			// Exactly 1.0 shows "100%". Other values are scaled and shown with two decimals and no
			// percent sign, e.g. 0.9734 becomes "97.34".
			_labelAccuracy.text = (proxy.Accuracy == 1.0f ? "100%" : (proxy.Accuracy*100).ToString("F2"));
			_labelCombo.text = proxy.Combo.ToString();
			
			_labelCool.text = proxy.CoolCount.ToString();
			_labelGood.text = proxy.GoodCount.ToString();
			_labelMiss.text = proxy.MissCount.ToString();
			_labelName.text = proxy.PlayerName.ToString();
			_labelPerfect.text = proxy.PerfectCount.ToString();
			_labelScore.text = proxy.Score.ToString();
			
			if ( proxy.IsSelf ) {
				_spriteMyMark.gameObject.SetActive(true);
				_goButtonFollow.SetActive(false);
			}
			else {
				_spriteMyMark.gameObject.SetActive(false);
				_goButtonFollow.SetActive(true);
			}
			// Levels outside 1 to 6 set nothing, so the sprite keeps the name from whatever this
			// row showed before.
			switch (proxy.EvaluateLevel) 
			{
				case 1:
					_spriteResult.spriteName = "playRoom_sprite_b43";              
					break;
				case 2:
					_spriteResult.spriteName = "playRoom_sprite_b17";              
					break;
				case 3:
					_spriteResult.spriteName = "playRoom_sprite_b16";              
					break;
				case 4:
					_spriteResult.spriteName = "playRoom_sprite_b15";              
					break;
				case 5:
					_spriteResult.spriteName = "playRoom_sprite_b14";              
					break;
				case 6:
					_spriteResult.spriteName = "playRoom_sprite_b13";              
					break;
			}

			if ( Proxy != null ) {
				// The rank sprite name ends in the zero-based row index plus one, e.g. the first
				// row appends 1.
				_squaroNornk.spriteName = "common_sprite_a5" + (1 + Proxy.GetIndex());
			}
		}
	}
}
