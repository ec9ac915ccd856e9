/*
 * Slot-machine lottery dialog with three texture carousels. StartRoll sets every reel spinning,
 * and EndRoll gives each reel its target item. EndRoll either snaps the reels straight to their
 * targets or lets Update stop them one at a time with a slowing speed. Once the last reel stops,
 * queued results are flushed and the award panel is shown, with its picture rendered when its
 * download completes. The controller drives the dialog through the public methods and receives
 * button clicks back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UITigerLotteryDlg : MBDlgBase  {
	const float _maxSpeed = 500.0f;
	
	/// <summary>
	/// Roll state: -2 idle, -1 all reels stopped and award pending, 0 to 2 the reel now slowing, 4
	/// all reels spinning freely.
	/// </summary>
	int _stopIndex = -2;
	float _speed = 100.0f;
	/// <summary>
	/// Distance the slowing reel still has to travel; any value at or below -1 means it must be
	/// computed on the next frame.
	/// </summary>
	float _amountLeft = -1f;
	float _totalAmount = 0f;
	ActivityControllers.TigerLotteryController _controller;
	ListItems.TextureCarousel [] _icons = new ListItems.TextureCarousel[3];
	UISprite _tigerSprite;
	UISprite _spriteButtonName;
	int [] _dsts = new int[3];
	
	UILabel _labelAwardName;
	UILabel _labelLotteryName;
	UIRichText _richAwardDesc;
	UICtrlGroup _ctrlgroupDesc;
	
	GameObject _goAwardWindow;
		
	GameObject _goAwardImage;
	
	UISprite _spriteAwardRank;
	PictureItem _currentAwardDisplay = null;

    private UISprite _NameColorSprite;

	string _text = string.Empty;
	
	List<Transform> _backgroundGfx = new List<Transform>();
	void ShowBackgroundGfx(bool show){
		foreach(Transform trans in _backgroundGfx){
			if(trans != null){
				ExtendedGameObject.SetActiveDeeply( trans.gameObject, show);
			}
		}
	}
	
	string [] _awardSprite = new string[5]{
		"chinese_lottery_sprite_b21",
		"chinese_lottery_sprite_b22",
		"chinese_lottery_sprite_b23",
		"chinese_lottery_sprite_b24",
		"chinese_lottery_sprite_b25",
	};
	
	/// <summary>
	/// Tweens on the pull handle, reset when the dialog opens and replayed by StartRoll.
	/// </summary>
	App.Layout.TweenSequencer _startTweener = new App.Layout.TweenSequencer();
	
	protected override void OnPreInit()
	{
		Transform handelUp = transform.Find("subdialog_lottery/ctrlgroup_handleUp");
		_startTweener.CollectTweensFrom( handelUp, true );
	}
	
	protected override void OnPostInit(){
		_controller = UIControllerManager.GetUIController<ActivityControllers.TigerLotteryController>("UILotteryTigerController");
		
		_controller.SetLotteryDialog( this );
		
		for (int i = 0; i < _icons.Length; i ++)
		{
			_icons[i] = new ListItems.TextureCarousel();
		}
		
		GameObject _iconleft = GetDlgItem( "Sprite_starLeft" );
		GameObject _iconmiddle = GetDlgItem( "Sprite_starMiddle" );
		GameObject _iconright = GetDlgItem( "Sprite_starRight" );
		
		DestroyImmediate( _iconleft.GetComponent< UISprite >() );
		// Carousel index 0 is anchored on the right star, 1 on the middle and 2 on the left, so
		// stopping from index 2 down to 0 halts the reels left to right.
		_icons[0].SetAnchor( GetDlgItem( "Sprite_starRight" ));
		_icons[0].SetItemPrefab( GetDlgItem( "Sprite_starRight" ));
		
		DestroyImmediate( _iconmiddle.GetComponent< UISprite >());
		_icons[1].SetAnchor( GetDlgItem( "Sprite_starMiddle" ));
		_icons[1].SetItemPrefab( GetDlgItem( "Sprite_starMiddle" ));
		
		DestroyImmediate(_iconright.GetComponent<UISprite>());
		_icons[2].SetAnchor( GetDlgItem( "Sprite_starLeft" ));
		_icons[2].SetItemPrefab( GetDlgItem( "Sprite_starLeft" ));
		
		GetEventHandler ("Button_start").onClick = OnStart;
		GetEventHandler ("Checkbox_cancelAnimation").onChecked = OnCancelAnimation;
		GetEventHandler ("Checkbox_batch").onChecked = OnBatch;
		// Opening the award description hides the background effects until the panel is closed
		// again.
		GetEventHandler ("Button_checkAwards").onClick =  (go)=>{
			_richAwardDesc.text =  _text;
			_ctrlgroupDesc.Show(true);
			_richAwardDesc.Scroll =  new Vector2(float.NaN, 0f);
			ShowBackgroundGfx(false);
		};
		
		GetEventHandler ("ctrlgroup_awardInfo/Button_closeAward").onClick =  (go)=>{
			_ctrlgroupDesc.Show(false);
			ShowBackgroundGfx(true);
		};
		
		
		_spriteButtonName = GetDlgItem( "Button_start" ).transform.Find("Sprite (common_sprite_a69)").GetComponent<UISprite>();
		
		_goAwardWindow = GetDlgItem("ctrlgroup_award");
		_labelAwardName = GetDlgItem<UILabel>("ctrlgroup_award/Label_name").GetComponent< UILabel>();
		_goAwardImage = GetDlgItem("ctrlgroup_award").transform.Find("Texture").gameObject;
		_spriteAwardRank = GetDlgItem< UISprite>("ctrlgroup_award/Sprite_rank").GetComponent<UISprite>();
		_richAwardDesc = GetDlgItem<UIRichText>("ctrlgroup_awardInfo/Label_awardInfo");
		_ctrlgroupDesc = GetDlgItem<UICtrlGroup>("ctrlgroup_awardInfo");
		
		
		_NameColorSprite = GetDlgItem<UISprite>("ctrlgroup_award/Sprite_itemColor").GetComponent<UISprite>();
		
		_labelLotteryName = GetDlgItem<UILabel>("Label_lotteryName");

		//background gfx
		_backgroundGfx.Add( transform.Find("subdialog_lottery/P_dianji"));
		_backgroundGfx.Add( transform.Find("subdialog_lottery/P_dianji02"));
		_backgroundGfx.Add( transform.Find("subdialog_lottery/P_star"));
		
		GetEventHandler("ctrlgroup_award/Button_closeAward").onClick = delegate(GameObject go){
			HideAward();
		};
	}
	
	void ResetDisplay(){
		GetEventHandler ("Button_start").onClick = OnStart;
		
		ActivityControllers.UIHelper.SetSpriteChildEnabled(GetDlgItem("Button_start"),true, "SlicedSprite (common_sprite_a11)");
		
		HideAward();
		
		_ctrlgroupDesc.Show(false);
		// Returns the roll state to idle so Update leaves the reels alone.
		_stopIndex = -2;
		_spriteButtonName.spriteName = "chinese_lottery_sprite_b19";
		_spriteButtonName.MakePixelPerfect();
		
		_labelLotteryName.text = _controller.StartRoutine().name;
		_labelLotteryName.color = global::App.Layout.ColorHelper.ToColor(_controller.StartRoutine().name_color);
		
		foreach ( var _icon in _icons )
		{
			// Each non-empty carousel is scrolled by its offset to item 0, which lines the reels
			// back up on their first icon.
			if(_icon.GetItemCount() >0){
			float amount, position;
				
			_icon.ComputeItemOffsets( 0, out amount, out position );
			_icon.ScrollBy( amount );
			}
		}
		
	}
	IEnumerator _CoShowAward ()
	{
		ShowAward();
		
		ActivityControllers.UIHelper.SetSpriteChildEnabled(GetDlgItem("Button_start"),true, "SlicedSprite (common_sprite_a11)");
		
		yield return null;
	}

	protected override void OnShowDialog()
	{
		_startTweener.ResetAll();
		ResetDisplay();
	}
	/// <summary>
	/// Any results still queued for display are flushed when the dialog hides.
	/// </summary>
	protected override void OnHideDialog()
	{
		Activities.LotteryDisplay.FlushQueuedResults();
	}

	public void RefreshLotteryNumber ( int i )
	{
		GetDlgItem<UILabel>("Label_lotteryNumber").text = i.ToString();
	}

	public void SetCheck ( bool animation , bool batch )
	{
        GetDlgItem<UICheckbox>("Checkbox_cancelAnimation").isChecked = animation;
        GetDlgItem<UICheckbox>("Checkbox_batch").isChecked = batch;
	}
	
	public void SetAwardDescribe ( string text )
	{
		_text = text;
	}
	
	void OnStart ( GameObject go )
	{
		_controller.Name();
	}

	
	void ShowAward()
	{
		ShowBackgroundGfx(false);
		// The pending position is 1-based and indexes both awards and _awardSprite. Position 3,
		// for example, selects awards[2] and "chinese_lottery_sprite_b23".
		Metadata.LotteryTemplate.Award award = _controller.StartRoutine().awards[((ActivityControllers.LotteryController)_controller).GetPendingPosition()-1];
		_currentAwardDisplay = new PictureItem( award.id );

		Metadata.IvtrItemTemplate item = (global::Metadata.Template.GetValue( award.id ) as Metadata.IvtrItemTemplate);

		ExtendedGameObject.SetActiveDeeply( _goAwardWindow, true);
 
		PlayAwardGfx(global::App.Layout.ColorHelper.ToColor(item.name_color));
		
		_labelAwardName.text = item.name;
		_labelAwardName.color = global::App.Layout.ColorHelper.ToColor(item.name_color);
		_spriteAwardRank.spriteName = _awardSprite[((ActivityControllers.LotteryController)_controller).GetPendingPosition()-1];
		string spriteName = Shop.mapFromColor2Sprite[global::App.Layout.ColorHelper.ToColor(item.name_color)];
        _NameColorSprite.spriteName = spriteName;
		
		ExtendedGameObject.SetActiveDeeply( _goAwardImage, true);
		// The callback waits until the picture has finished downloading. It renders only if the
		// award window is still active, because HideAward may have closed it in the meantime.
		global::App.Layout.AsyncTask.Enqueue( null, null, delegate( object context )
		{
			return ( _currentAwardDisplay == null || _currentAwardDisplay.IsDone );
		} ,
			delegate( object context )
			{
				if( ( _currentAwardDisplay != null ) && _goAwardImage.activeInHierarchy )
				{
					_currentAwardDisplay.Render( _goAwardImage );
				}
				
				return true;
			} );

		// Guide event key joins routine id and position, for example id 7 at position 3 gives
		// "LotteryAward7_3".
		Gameplay.PlayerGuideManager.Instance().TryTriggerEvent( ( "LotteryAward" + _controller.StartRoutine().id + "_" ) + ((ActivityControllers.LotteryController)_controller).GetPendingPosition() );

	}
	
	/// <summary>
	/// Deactivates every effect child named in the colour map, then reactivates only the child
	/// whose key equals the given colour.
	/// </summary>
	public void PlayAwardGfx( Color color )
	{
		foreach( KeyValuePair< Color, string> pair in Shop.mapFromColor2Sprite)
		{
			Transform item = _goAwardWindow.transform.Find( pair.Value );
			if( item!= null )
			{
				NGUITools.SetActive(item.gameObject,false);
				if(pair.Key == color)
				{
					NGUITools.SetActive(item.gameObject,true);
				}
			}
		}
	}
	
	void HideAward()
	{
		ExtendedGameObject.SetActiveDeeply( _goAwardWindow, false);
		ShowBackgroundGfx(true);
		if(_currentAwardDisplay != null){
			_currentAwardDisplay.DestroyObject( );
		}
		
		Gameplay.PlayerGuideManager.Instance().TryTriggerEvent( "LotteryCloseAward" );
	}


	/// <summary>
	/// Installed as the start button's click while reels spin. It disables the start and close
	/// buttons until the award shows and EndRoll runs.
	/// </summary>
	void OnStop ( GameObject go )
	{
		
		_controller.IsReady();
		
		ActivityControllers.UIHelper.SetSpriteChildEnabled(GetDlgItem("Button_start"),false, "SlicedSprite (common_sprite_a11)");
		ActivityControllers.UIHelper.SetSpriteChildEnabled(GetDlgItem("Button_close"),false, "Background");
		
		_spriteButtonName.spriteName = "chinese_lottery_sprite_b19";
		_spriteButtonName.MakePixelPerfect();
		
		GetEventHandler ("Button_start").onClick = OnStart;
	}

	void OnCancelAnimation  ( GameObject go, bool state ){
		_controller.SetStopOnHit(state);
	}
	
	void OnBatch ( GameObject go, bool state )
	{
		_controller.SetBatchMode( state );
	}
	
	float GetSpeed( float amountLeft)
	{
		// Speed falls linearly from 500 at the start of the slowdown to 250 at the target.
		return 250 + 250 * amountLeft /_totalAmount;
	}


	/// <summary>
	/// Runs once per frame while a roll is in progress; reels above _stopIndex stay still, the reel
	/// at it slows, and those below it keep spinning.
	/// </summary>
	void Update ()
	{
		if (_stopIndex >= 0)
		{
			for (int i = 0; i < 3; i ++)
			{
				float _translate = 0f;
				if (_stopIndex == i)
				{
					// The target distance is computed once per reel and kept as the total, so
					// GetSpeed can scale by the fraction left.
					if(_amountLeft <= -1f) 
					{
						float amount, _position;
						_icons[i].ComputeItemOffsets(_dsts[i], out amount, out _position );
						
						_amountLeft =  amount;
						_totalAmount = amount;
					}
					// At full speed the step is 500*2/60 ≈ 16.67, which equals the free-spin step
					// 100/6, so the reel slows without a jump.
					_speed = GetSpeed(_amountLeft);
					_translate = _speed * 2 / 60;
					// The last step is clipped to the exact remainder so the reel lands on its
					// target. The state then moves to the next reel and forces a fresh distance.
					if (_translate > _amountLeft)
					{
						_translate = _amountLeft;
						_amountLeft = -2;
						-- _stopIndex;
					}
					else
					{
						_amountLeft -= _translate;
					}
				}
				else if ( _stopIndex < i ) {
					// Reels above the current index have already stopped.
					_translate = 0f;
				}
				else 
				{
					_translate = 100f/6;
				}
				_icons[i].ScrollBy( _translate );

			}
		}
		else if (_stopIndex == -1) {
			// Fires on the frame after the last reel stops and moves the state to idle, so the
			// award is shown once.
			OnAnimationOver();
		}
	}

	void OnAnimationOver()
	{
		Activities.LotteryDisplay.FlushQueuedResults();
		_stopIndex = -2;
		StartCoroutine( _CoShowAward() );
	}

	/// <summary>
	/// All three reels get the same icon list, with icon i placed at item i on each reel.
	/// </summary>
	public void SetIcon ( string[] icons )
	{
		for (int i = 0; i < _icons.Length; i ++)
		{
			_icons[i].SetItemCount( icons.Length );
		}
		
		for (int i = 0; i < icons.Length; i ++)
		{
			var item = global::Game.TryDownloadAssetBundle( icons[i] );
			for (int j = 0; j < _icons.Length; j ++)
			{
				_icons[j].SetItemTexture( i, item );
			}
		}
	}

	public void StartRoll ()
	{
		// 4 is above every reel index, so Update spins all three reels at the constant step.
		_stopIndex = 4;

		HideAward();

		GetEventHandler ("Button_start").onClick = OnStop;

		_spriteButtonName.spriteName = "chinese_lottery_sprite_b20";
		_spriteButtonName.MakePixelPerfect();

		_startTweener.Restart();
	}

	/// <summary>
	/// dst holds one target item index per reel and needs at least three entries.
	/// </summary>
	public void EndRoll (  int [] dst)
	{
		_dsts = dst;
		// When UseTicketItem is true the reels jump straight to their targets and the award shows
		// at once. Otherwise reel 2 begins slowing in Update.
		if( _controller.UseTicketItem()){

			for (int i = 0; i < 3; i ++)
			{
				float amount, position;
				_icons[i].ComputeItemOffsets(dst[i], out amount, out position );
				
				_icons[i].ScrollBy( amount );
			}
			OnAnimationOver();

		}else{
			_stopIndex =2;
		}

		ActivityControllers.UIHelper.SetSpriteChildEnabled(GetDlgItem("Button_close"),true, "Background");
	}
}
