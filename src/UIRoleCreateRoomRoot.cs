/*
 * Drives the character-creation screen's three dialogs: a role picker with up to four buttons, a
 * name confirmation dialog and a back dialog. The dialogs are created in OnPreInit, their buttons
 * are wired in OnPostInit, and then the controller is bound. The controller calls ShowSelect,
 * ShowConfirm and Hide to switch between the picker and the confirm step. Picking a role locks the
 * picker through IsSelecting, waits briefly and reports the button's number to the controller; the
 * confirm dialog hands the typed names to the controller.
 */
using UnityEngine;
using System.Collections;
using ActivityControllers;
using Gameplay;
using ListItems;

public class UIRoleCreateRoomRoot : MBRootBase
{
	/// <summary>
	/// Number of role buttons, named Button_select1 through Button_select4.
	/// </summary>
	const int RoleCount = 4;

	private CharacterPresenter _demoPlayer;
	private RoleCreateController _controller;

	private MBDlgBase _dlgCreatePlayer;
	private MBDlgBase _dlgBack;
	private MBDlgBase _dlgConfirm;
	
	public UIRoleCreateRoomRoot()
	{
	}
	
	protected override void OnPreInit()
	{
		_controller = UIControllerManager.GetUIController<RoleCreateController>("UIRoleCreateRoomController");
		_dlgCreatePlayer = CreateDialog<MBDlgBase>("dialog_createcharacter").GetComponent<MBDlgBase>();
		_dlgConfirm      = CreateDialog<MBDlgBase>("dialog_confirm").GetComponent<MBDlgBase>();
		_dlgBack         = CreateDialog<MBDlgBase>("dialog_back").GetComponent<MBDlgBase>();
	}
	
	protected override void OnPostInit() {
		Debug.Log("________________________________RoleCreateRoom StartOnce is called!" );
		
		_dlgConfirm.GetEventHandler("ctrlgroup_confirm/Button_confirm").onClick += OnCreate;
		_dlgConfirm.GetEventHandler("ctrlgroup_confirm/Button_shuffle").onClick += OnRandomName;
		// The confirm button background follows whether the name input is empty as the user types;
		// SetNameText applies the same rule to text set in code.
		_dlgConfirm.GetDlgItem("ctrlgroup_confirm/Input").AddComponent<InputChangeListener>().onInputChange = () => {
			string inputName = _dlgConfirm.GetDlgItem<UIInput>("ctrlgroup_confirm/Input").text;
			if ( string.IsNullOrEmpty(inputName) )
				UIHelper.SetBackgroundActive(_dlgConfirm.GetDlgItem("ctrlgroup_confirm/Button_confirm"), false);
			else
				UIHelper.SetBackgroundActive(_dlgConfirm.GetDlgItem("ctrlgroup_confirm/Button_confirm"), true);
		};
		
		_dlgBack.GetEventHandler("Button_back").onClick += OnBack;
		// The system back key runs the same handler as the back button.
		_dlgBack.EventBackButton = (MBDlgBase dlg, object[] param) => {
			OnBack(null);
			return true;
		};
		
		for (int i = 0; i < RoleCount; ++i)
			_dlgCreatePlayer.GetEventHandler("ctrlgroup_select/Button_select"+(i+1)).onClick += OnSelectRole;
			
		// Binding happens after all button handlers are attached.
		_controller.Bind(this);
	}

	
	// Update is called once per frame
	void Update () {
		// Touch rotation of the model runs only while the confirm dialog is showing and the
		// controller has a model root.
		if (_dlgConfirm.IsShow() && _controller != null&& _controller.ModelRoot() != null)
		{
			_controller.ModelRoot().HandleTouchRotation(0.2f, 0.1f, 0.5f, 0.8f);
		}
	}
	
	void RefreshRoleList() {
		var roleCreateConfig = Metadata.Config.Item<Metadata.RoleCreateConfig>();
		
		for (int i = 0; i < RoleCount; ++i) {
			// Buttons beyond the configured pattern count are hidden, and shown buttons take their
			// background sprite from the matching pattern. For example, two patterns show buttons
			// 1 and 2 and hide 3 and 4.
			if (roleCreateConfig.patterns.Length <= i) {
				_dlgCreatePlayer.ShowItem("ctrlgroup_select/Button_select"+(i+1), false);
				continue;
			} else {
				_dlgCreatePlayer.ShowItem("ctrlgroup_select/Button_select"+(i+1), true);
			}
			var sprite_background = _dlgCreatePlayer.GetDlgItem("ctrlgroup_select/Button_select"+(i+1)).transform.Find("Background").GetComponent<UISprite>();
			sprite_background.spriteName = roleCreateConfig.patterns[i].sprite_name;
		}
	}
	
	public void ShowSelect() {
		_ShowConfimDlg(false);
		
		_dlgCreatePlayer.Show(true);
		_dlgBack.Show(true);
		RefreshRoleList();
		EnableAll(null, true);
		IsSelecting = true;
	}
	
	void _ShowConfimDlg(bool isShow) {
		// Show is called only when the visibility actually changes.
		if ( isShow != _dlgConfirm.IsShow()) {
			_dlgConfirm.Show(isShow);
		}
	}
	
	void EnableAll(GameObject without, bool enablestate) {
		for (int i = 0; i < RoleCount; ++i)
		{
			var dlgitem = _dlgCreatePlayer.GetDlgItem("ctrlgroup_select/Button_select" + (i+1));
			if ( dlgitem == null )
				continue;
			
			// The excluded button gets the opposite state, so after a pick the chosen button stays
			// enabled while the others are disabled.
			if ( dlgitem == without) {
				UIHelper.SetSpriteChildEnabled(dlgitem, !enablestate, "Background");
			}
			else {
				UIHelper.SetSpriteChildEnabled(dlgitem, enablestate, "Background");
			}
		}
	}
	
	public void ShowConfirm() {
		_ShowConfimDlg(true);
		_dlgBack.Show(true);
		
		_dlgCreatePlayer.Show(false);
		
		IsSelecting = false;
	}
	
	public void Hide() {
		_dlgCreatePlayer.Show(false);
		_ShowConfimDlg(false);
		_dlgBack.Show(false);
	}
	
	public bool IsSelecting { get; private set; }
	
	public void SetNameText(string text) {
		_dlgConfirm.GetDlgItem<UIInput>("ctrlgroup_confirm/Input").text = text;
		if ( ! string.IsNullOrEmpty(text) )
			UIHelper.SetBackgroundActive(_dlgConfirm.GetDlgItem("ctrlgroup_confirm/Button_confirm"), true);
		else
			UIHelper.SetBackgroundActive(_dlgConfirm.GetDlgItem("ctrlgroup_confirm/Button_confirm"), false);
	}
	
	// Event handler
	void OnBack(GameObject go) {
		_controller.ToggleSelect();
	}
	
	void OnRandomName(GameObject go) {
		_controller.SendRandomNameRequest();
	}
	
	void OnSelectRole(GameObject button) {
		// IsSelecting blocks a second pick until ShowSelect sets it again.
		if ( IsSelecting ) {
			IsSelecting = false;
			
			EnableAll(button, false);
			_dlgBack.Show(false);
			
			Game.StartCoroutine(_CoCreate(button));
		}
	}
	
	IEnumerator _CoCreate(GameObject button) {
		// After the delay, the role number is parsed from the last character of the button name,
		// e.g. Button_select3 gives 3.
		yield return new WaitForSeconds(0.6f);
		_controller.OnRoleSelected(int.Parse(button.name.Substring(button.name.Length-1)));
	}
	
	/// <summary>
	/// Passes both the name and the invitation-code inputs to the controller before starting its
	/// routine.
	/// </summary>
	void OnCreate(GameObject go) {
		_controller.SetName(_dlgConfirm.GetDlgItem<UIInput>("ctrlgroup_confirm/Input").text);
		_controller.SetSecondaryName(_dlgConfirm.GetDlgItem<UIInput>("ctrlgroup_confirm/Input_invitationCode").text);
		_controller.StartRoutine();
	}
}
