/*
 * Builds the main menu root from four dialogs and wires their buttons to a shared
 * MainMenuController, found by name, which holds the mode flag MeunMenuForward and the counter
 * IdExecuteIndex. OnPreInit creates the dialogs. OnPostInit then looks up the buttons inside them,
 * attaches handlers, adds an MBActionPop to the action pop button and hands the dialogs to the
 * controller. MBActionPop swaps between two label pairs on that button and lets clicks flip the
 * controller's mode flag while the counter stays positive. SetActionState picks which of the
 * action buttons is visible.
 */
using UnityEngine;
using ActivityControllers;
using Activities;

/// <summary>
/// Added at runtime to the action pop button; it reads and writes the same controller mode flag
/// that the single and interactive buttons set.
/// </summary>
public class MBActionPop : MonoBehaviour
{
	/// <summary>
	/// Child labels found by name in _FindGameObjects; Refresh keeps exactly one label of each 0/1
	/// pair active.
	/// </summary>
	GameObject		_bSingle;
	GameObject		_bDouble;
	GameObject		_tSingle;
	GameObject		_tDouble;

	MainMenuController			_controller;

	/// <summary>
	/// Called from Awake, so the four labels must already be children of this object when it wakes,
	/// and the controller must already be registered.
	/// </summary>
	void _FindGameObjects()
	{
		Transform root = transform;

		_bSingle	= base.transform.Find("Label_single0").gameObject;
		_bDouble	= base.transform.Find("Label_double0").gameObject;
		_tSingle	= base.transform.Find("Label_single1").gameObject;
		_tDouble	= base.transform.Find("Label_double1").gameObject;
		_controller = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
	}
	
	void Awake()
	{
		_FindGameObjects();
		UIEventListener.Get(gameObject).onClick += OnClick_Action;
	}

	void OnDestoy()
	{
		_controller = null;
	}

	/// <summary>
	/// Resets the counter on every enable. Single mode forces the flag on and allows one toggle,
	/// and other modes keep the flag as it is and allow two. If the controller was not found,
	/// nothing is reset or refreshed.
	/// </summary>
	void OnEnable()
	{
		if (_controller != null)
		{
            if (Game.Instance.ClientMode == ClientMode2.CLIENT_SINGLE)
            {
                _controller.MeunMenuForward = true;
                _controller.IdExecuteIndex = 1;
                Refresh();
            }
            else
            {
                _controller.IdExecuteIndex = 2;
                Refresh();
            }
		}
	}

	void Refresh()
	{
		// When MeunMenuForward is true, the single-mode label pair is shown; otherwise the double-mode pair is
		// shown.
		if(_controller.MeunMenuForward)
		{
			NGUITools.SetActive(_bSingle,  true);
			NGUITools.SetActive(_bDouble,  false);
			NGUITools.SetActive(_tSingle, false); 
			NGUITools.SetActive(_tDouble, true);
		}
		else
		{
			NGUITools.SetActive(_bSingle,  false);
			NGUITools.SetActive(_bDouble,  true);
			NGUITools.SetActive(_tSingle, true); 
			NGUITools.SetActive(_tDouble, false);
		}
	}

	/// <summary>
	/// Decrements the counter on every click but toggles only while the value read before
	/// decrementing is above zero. Example: single mode starts at 1, so the first click flips the
	/// flag and leaves 0, and the next click leaves -1 without flipping. Other modes start at 2 and
	/// allow two flips.
	/// </summary>
	void OnClick_Action(GameObject go)
	{
		int battleCount = _controller.IdExecuteIndex;

		_controller.IdExecuteIndex = battleCount - 1;

		if(battleCount > 0)
		{
			bool b = _controller.MeunMenuForward;
			
			_controller.MeunMenuForward = !b;
			
			Refresh();
		}
	}
}

public class UIMainMenuRoot : MBRootBase
{
	MBDlgBase			_dlgMenu;
	MBDlgBase			_dlgAction;
	MBDlgBase			_dlgBack;
	MBDlgBase			_dlgPlayer;

	GameObject			_buttonActionPop;
	GameObject			_buttonAction;
	GameObject			_buttonEndAction;
	GameObject			_buttonSingleAction;
	GameObject			_buttonInteractiveAction;

	MainMenuController				_controller;

	protected override void OnPreInit()
	{
        _dlgMenu = CreateDialog<MBDlgBase>("dialog_mainmenu").GetComponent<MBDlgBase>();
        _dlgAction = CreateDialog<MBDlgBase>("dialog_actionlist").GetComponent<MBDlgBase>();
        _dlgBack = CreateDialog<MBDlgBase>("dialog_back").GetComponent<MBDlgBase>();
        _dlgPlayer = CreateDialog<MBDlgBase>("dialog_playerlist").GetComponent<MBDlgBase>();
	}

	private void RegisterEvent()
	{
	}

	/// <summary>
	/// With popup false, hides the pop button and shows exactly one of end-action and action,
	/// depending on bAction. With popup true, hides both of those and shows only the pop button.
	/// </summary>
	public void SetActionState(bool bAction,bool popup)
	{
		if(!popup)
		{
			NGUITools.SetActive(_buttonActionPop,false);

			if(bAction)
			{
				ExtendedGameObject.SetActiveDeeply(_buttonEndAction ,true);
				ExtendedGameObject.SetActiveDeeply(_buttonAction,false);
			}
			else
			{
				ExtendedGameObject.SetActiveDeeply(_buttonEndAction ,false);
				ExtendedGameObject.SetActiveDeeply(_buttonAction,true);
			}
			
		}
		else
		{
			NGUITools.SetActive(_buttonEndAction,false);
			NGUITools.SetActive(_buttonAction,false);
			NGUITools.SetActive(_buttonActionPop,true);
		}


	}

	/// <summary>
	/// Runs after OnPreInit has created the four dialogs. _controller must be found before the two
	/// Setup calls at the end, while the click handlers read it only when pressed.
	/// </summary>
	protected override void OnPostInit()
	{
		_dlgBack.GetEventHandler("Button_back").onClick = OnBack;

		_buttonActionPop = _dlgAction.GetDlgItem("Button_action");
		_buttonAction = _dlgAction.GetDlgItem("ImageButton_right");
		_buttonEndAction = _dlgAction.GetDlgItem("Button_moveCancel");
		_buttonInteractiveAction = _dlgAction.GetDlgItem("Button_actionInteractive");
		_buttonSingleAction = _dlgAction.GetDlgItem("Button_actionSingle");
		_controller = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
	
		_dlgAction.GetEventHandler("Button_moveCancel").onClick = delegate(GameObject go)
		{
		   	_controller.ActionMenuHide();
		};

		_dlgAction.GetEventHandler("Button_actionSingle").onClick = delegate(GameObject go)
		{
			_controller.MeunMenuForward = true;
		};

		_dlgAction.GetEventHandler("Button_actionInteractive").onClick = delegate(GameObject go)
		{
			_controller.MeunMenuForward = false;
		};

		UIEventListener.Get(_buttonAction).onClick += delegate(GameObject go)
		{
			_controller.MainMenuSwitchRight();
		};
		
		_buttonActionPop.AddComponent<MBActionPop>();

        _controller.SetupMainMenu_Left(_dlgMenu, _dlgAction, _dlgBack, this);
		_controller.SetupMainMenu_Social(_dlgPlayer);

		// Both mode buttons start hidden; their handlers only set the controller's mode flag.
		ExtendedGameObject.SetActiveDeeply(_buttonInteractiveAction,false);
		ExtendedGameObject.SetActiveDeeply(_buttonSingleAction,false);
	}

	void OnBack(GameObject go)
	{
		_controller.BackButtonKeyHandler();
	}	
}
