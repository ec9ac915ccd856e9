/*
 * Collects a new club's name, short name and member titles, and shows the level requirement, cost
 * and badge. On confirm, it passes the choices to the club controller's CreateClub. Typed names
 * are normalised through the controller as they change and kept in _name and _short_name, which
 * survive between shows. Titles are reset to defaults on every show through SetTitles(null).
 * SetTitles is also the public entry for replacing the titles, and each call redraws the dialog,
 * reloading the badge texture only when the cached loader is missing or unusable.
 */
using UnityEngine;
using Metadata;
using DanceGame;
using ActivityControllers;
using App.Layout;

public class UIClubCreateDlg : MBDlgBase
{
	private UIImageButton button_cancel;
	private UIImageButton button_confirm;
	private UIImageButton Button_modifyPosition;
	private UIInput Input_name;
	private UIInput Input_shortName;
	private UILabel Label1;
	private UILabel Label1_1;
	private UILabel Label2;
	private UILabel Label3;
	private UILabel Label4;
	private UILabel Label5;
	private UILabel Label6;
	private UILabel Label_levelRequirement;
	private UILabel Label_moneyCost;
	private UILabel Label_nameShort;
	private UILabel Label_positionName;
	private UILabel Label_title;
	private UISprite Sprite_moneyType;
	private UITexture Texture_medal;

	private string[] _titleName;
	private string _name;
	private string _short_name;
	private TextureLoader _badgeTexture;

	private ClubController _controller;

	public UIClubCreateDlg()
	{
	}

	protected override void OnPostInit()
	{
		button_cancel = GetDlgItem<UIImageButton>("button_cancel");
		button_confirm = GetDlgItem<UIImageButton>("Button_confirm");
		Button_modifyPosition = GetDlgItem<UIImageButton>("Button_modifyPosition");
		Input_name = GetDlgItem<UIInput>("Input_name");
		Input_shortName = GetDlgItem<UIInput>("Input_shortName");
		Label1 = GetDlgItem<UILabel>("Label1");
		Label1_1 = GetDlgItem<UILabel>("Label1_1");
		Label2 = GetDlgItem<UILabel>("Label2");
		Label3 = GetDlgItem<UILabel>("Label3");
		Label4 = GetDlgItem<UILabel>("Label4");
		Label5 = GetDlgItem<UILabel>("Label5");
		Label6 = GetDlgItem<UILabel>("Label6");
		Label_levelRequirement = GetDlgItem<UILabel>("Label_levelRequirement");
		Label_moneyCost = GetDlgItem<UILabel>("Label_moneyCost");
		Label_nameShort = GetDlgItem<UILabel>("Label_nameShort");
		Label_positionName = GetDlgItem<UILabel>("Label_positionName");
		Label_title = GetDlgItem<UILabel>("Label_title");
		Texture_medal = GetDlgItem<UITexture>("Texture_medal");
		Sprite_moneyType = GetDlgItem<UISprite>("Sprite_moneyType");

        // The handlers read _controller when they fire, so assigning it at the end of OnPostInit
        // is enough.
        UIEventListener.Get(Input_name.gameObject).onInputChanged = delegate(GameObject go, UIInput input)
        {
            string str = _controller.ToDisplayString(Input_name.text);

            // Writes the normalised text back only when it differs from what was typed, leaving
            // unchanged input untouched.
            if (str != Input_name.text)
            {
                Input_name.text = str;
            }

			_name = str;
        };

        UIEventListener.Get(Input_shortName.gameObject).onInputChanged = delegate (GameObject go, UIInput input)
        {
            string str = _controller.ToDisplayString(Input_shortName.text);

            if (str != Input_shortName.text)
            {
                Input_shortName.text = str;
            }

			_short_name = str;
			// Mirrors the short name into its preview label as soon as it changes.
			Label_nameShort.text = _short_name;
        };

		UIEventListener.Get(Button_modifyPosition.gameObject).onClick = delegate(GameObject go)
		{
			(Root as UIClubRoot).ShowEditTitleInCreate(_titleName);
		};

		UIEventListener.Get(button_confirm.gameObject).onClick = delegate(GameObject go)
		{
            _controller.CreateClub(_name, _short_name, _titleName);
		};

		_controller = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
	}

	protected override void OnShowDialog()
	{
		SetTitles(null);
	}

	/// <summary>
	/// Frees the badge texture loader, if one was created, when the dialog object is destroyed.
	/// </summary>
	private void OnDestroy()
	{
        if (_badgeTexture != null)
        {
            _badgeTexture.Release();
        }
	}

    public void SetTitles(string[] titles)
    {
        if (titles == null)
        {
            // Default titles skip every ClubTitle value of zero or less and place value n at index
            // n - 1. This expects exactly one non-positive value, with the rest numbered 1 up to
            // the count minus one. For example, values 0, 1, 2, 3 give a three-slot array with
            // title 1 at index 0.
            System.Array allTitle = System.Enum.GetValues(typeof(ClubTitle));
            _titleName = new string[allTitle.Length - 1];

            foreach (object title in allTitle)
            {
                if ((int)title > 0)
                {
                    _titleName[(int)title - 1] = _controller.GetDefaultTitleName((ClubTitle)(int)title);
                }
            }
        }
        else
        { 
            // Copies the given titles into a fresh array, so later changes to the caller's array
            // do not reach this dialog.
            _titleName = new string[titles.Length];

            for (int i = 0; i < _titleName.Length; i++)
            {
                _titleName[i] = titles[i];
            }
        }

        this._RefreshDisplay();
    }

    private void _ResetData()
    {
        System.Array allTitle = System.Enum.GetValues(typeof(ClubTitle));
        _titleName = new string[allTitle.Length - 1];

        foreach (object title in allTitle)
        {
            if ((int)title > 0)
            {
				_titleName[(int) title - 1] = _controller.GetDefaultTitleName((ClubTitle) (int) title);
            }
        }

		_name = string.Empty;
		_short_name = string.Empty;
    }

	private void _RefreshDisplay()
	{
        Input_name.text = _name;
		Input_shortName.text = _short_name;	

		Label_levelRequirement.text = this._controller.GetCreatorMinLevel().ToString();
		Label_moneyCost.text = this._controller.GetCreateCost().ToString();
		Label_nameShort.text = _short_name;

		string[] titles = new string[_titleName.Length];

		for (int i = 0; i < titles.Length; i++)
		{
			// Empty or null title slots are shown with the default name for title i + 1; for
			// example, an empty slot 0 shows the default for title value 1. _titleName itself is
			// not changed.
			if (!string.IsNullOrEmpty(_titleName[i]))
			{
				titles[i] = _titleName[i];
			}
			else
			{
                titles[i] = _controller.GetDefaultTitleName((ClubTitle)(i + 1));
			}
		}

		Label_positionName.text = ExtendedString.Join<string>(",", titles);

        UIHelper.SetMoneyIcon(this._controller.GetCreateCostType(), Sprite_moneyType);

        // Reuses the badge loader while it stays usable. Otherwise the old loader is released
        // before a new one is created for the controller's badge icon.
        if (_badgeTexture == null || !TextureLoader.IsUsable(_badgeTexture))
        {
            if (_badgeTexture != null) { _badgeTexture.Release(); }
            _badgeTexture = new TextureLoader(this._controller.GetBadgeIcon());
        }

        _badgeTexture.ApplyWhenReady(Texture_medal, delegate()
        { 
			return this.IsShow();
		});
	}
}
