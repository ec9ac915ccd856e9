/*
 * Shows the renew dialog: the item, a lifetime choice and the money it costs, with each choice
 * passed on to ItemRenewController. Checkbox clicks and the buy button only forward to the
 * controller. The controller registers this dialog through SetRenewDlg and sends its state back
 * through RefreshLifeTime, RefreshMoney and RefreshItemInfo.
 */
using UnityEngine;



public class UIItemRenewDlg :  MBDlgBase
{
	#region ui component
	private UISprite		_spriteMoneyNeeded;
	private UISprite		_spriteMoneyLeft;
	private UILabel			_labelMoneyNeeded;
	private UILabel			_labelMoneyLeft;
	private UILabel			_labelName;
	private UITexture		_texture;
	private UICheckbox		_checkSevenDay;
	private UICheckbox		_checkForever;
	private App.Layout.TextureLoader 	_myTexture;
	private UISprite		_spNameColor;
	#endregion
	
	private ActivityControllers.ItemRenewController			_controller;
	
	protected override void OnPostInit()
	{
		_spriteMoneyNeeded	= GetDlgItem<UISprite>("Sprite_moneyNeededType");
		_labelMoneyNeeded	= GetDlgItem<UILabel>("Label_moneyNeeded_value");
		_spriteMoneyLeft	= GetDlgItem<UISprite>("Sprite_moneyType");
		_labelMoneyLeft		= GetDlgItem<UILabel>("Label_money_value");
		
		_labelName			= GetDlgItem<UILabel>("Label_nameTag");
		_texture			= GetDlgItem<UITexture>("Texture");
		_checkSevenDay		= GetDlgItem<UICheckbox>("Checkbox_7days");
		// Each checkbox sends a fixed ItemPriceKind. The choice itself is kept by the controller,
		// not here.
		UIEventListener.Get(_checkSevenDay.gameObject).onClick = (GameObject go)=>{OnSelectLifeTime(Gameplay.ItemPriceKind.SevenDays);};
		_checkForever		= GetDlgItem<UICheckbox>("Checkbox_forever");
		UIEventListener.Get(_checkForever.gameObject).onClick = (GameObject go)=>{OnSelectLifeTime(Gameplay.ItemPriceKind.Forever);};
		_spNameColor		= GetDlgItem<UISprite>("Sprite_itemColor");
		
		GetEventHandler("Button_buy").onClick		= OnConfirm;
		_controller	= UIControllerManager.GetUIController<ActivityControllers.ItemRenewController>("UIRenewController");
		_controller.SetRenewDlg(this);
	}
	
	void OnSelectLifeTime(Gameplay.ItemPriceKind life)
	{
		_controller.SetRenewType(life);
	}
	
	
	void OnConfirm(GameObject go)
	{
		_controller.StartRoutine();
	}
	
	public void	RefreshLifeTime(Gameplay.ItemPriceKind life)
	{
		// Only ever sets one checkbox on. Any other kind leaves both checkboxes as they are.
		switch (life)
		{
		case Gameplay.ItemPriceKind.Forever:
			_checkForever.isChecked	= true;
			break;
		case Gameplay.ItemPriceKind.SevenDays:
			_checkSevenDay.isChecked	= true;
			break;
		}
	}
	
	public void RefreshMoney(int	needed, int playermoney, Metadata.MoneyType mt)
	{
		// The left amount is what would remain after paying. With 100 owned and 150 needed it
		// shows -50 in red; zero or more shows in white.
		int	money	= playermoney - needed;
		if (money < 0)
		{
			_labelMoneyLeft.color	= Color.red;
		}
		else
		{
			_labelMoneyLeft.color	= Color.white;
		}
		_labelMoneyLeft.text	= money.ToString();
		_labelMoneyNeeded.text	= needed.ToString();
		// Both amounts use the same money type, so both icons are set from mt.
		ActivityControllers.UIHelper.SetMoneyIcon(mt, _spriteMoneyLeft);
		ActivityControllers.UIHelper.SetMoneyIcon(mt, _spriteMoneyNeeded);
	}
	
	public void RefreshItemInfo(IvtrItem	item)
	{
		_labelName.text		= item.Name;
		_labelName.color	= item.NameColor;
		// The previous loader is released before a new one replaces it, so the dialog holds one
		// icon loader at a time.
		if (null != _myTexture)
		{
			_myTexture.Release();
		}
		_myTexture	= new App.Layout.TextureLoader(item.BackupTemplate.boy_icon_name);
		_myTexture.ApplyWhenReady(_texture, null);
		// The frame sprite comes from the shop's color table, keyed by the item's name color.
		_spNameColor.spriteName		= Shop.mapFromColor2Sprite[item.NameColor];
	}
}
