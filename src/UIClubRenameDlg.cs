/*
 * Edits the current club's full name and short name. OnPostInit caches the widgets, wires the
 * input and click handlers and fetches the club controller. Each show reloads both names and the
 * badge texture from the controller. Confirm sends both input texts to SaveClubName as they stand.
 */
using UnityEngine;

public class UIClubRenameDlg : MBDlgBase
{
    private UIImageButton button_confirm;
    private UIInput Input_name;
    private UIInput Input_shortName;
    private UILabel Label_nameShort;
    private UILabel Label_title;
    private ActivityControllers.ClubController _controller;
    private UITexture Texture_medal;
    private App.Layout.TextureLoader _textureBadge;

    public UIClubRenameDlg()
    {
    }

    protected override void OnPostInit()
    {
        this.button_confirm = base.GetDlgItem<UIImageButton>("Button_confirm");
        this.Input_name = base.GetDlgItem<UIInput>("Input_name");
        this.Input_shortName = base.GetDlgItem<UIInput>("Input_shortName");
        this.Label_nameShort = base.GetDlgItem<UILabel>("Label_nameShort");
        this.Label_title = base.GetDlgItem<UILabel>("Label_title");
        this.Texture_medal = base.GetDlgItem<UITexture>("Texture_medal");
        this._RegisterEvent();
        this._controller = UIControllerManager.GetUIController<ActivityControllers.ClubController>("UIClubMainController");
    }

    protected override void OnShowDialog()
    {
        this._RefreshDisplay();
    }

    /// <summary>
    /// Releases the last badge loader when the dialog object is finalized.
    /// </summary>
    ~UIClubRenameDlg()
    {
        if (this._textureBadge != null)
        {
            this._textureBadge.Release();
        }
    }

    /// <summary>
    /// Returns the name unchanged, so the input handlers below never rewrite the text.
    /// </summary>
    private string FilterName(string name, bool isShortName)
    {
        return name;
    }

    private void _RegisterEvent()
    {
        // Each handler writes the text back only when the filtered text differs, so the input
        // isn't reassigned on every change.
        UIEventListener.Get(this.Input_name.gameObject).onInputChanged = (go, input) =>
        {
            string filtered = this.FilterName(this.Input_name.text, false);
            if (filtered != this.Input_name.text)
            {
                this.Input_name.text = filtered;
            }
        };

        UIEventListener.Get(this.Input_shortName.gameObject).onInputChanged = (go, input) =>
        {
            string filtered = this.FilterName(this.Input_shortName.text, true);
            // Mirrors the short name into Label_nameShort as the user types.
            this.Label_nameShort.text = filtered;
            if (filtered != this.Input_shortName.text)
            {
                this.Input_shortName.text = filtered;
            }
        };

        // The lambda reads _controller at click time, so it still works although it is registered
        // before OnPostInit fetches the controller.
        UIEventListener.Get(this.button_confirm.gameObject).onClick = (go) => { this._controller.SaveClubName(this.Input_name.text, this.Input_shortName.text); };
    }

    private void _RefreshDisplay()
    {
        this.Input_name.text = this._controller.GetCurrentClubName();
        this.Input_shortName.text = this._controller.GetCurrentClubShortName();
        this.Label_nameShort.text = this._controller.GetCurrentClubShortName();
        // Releases the previous loader before replacing it, so the dialog holds only one badge
        // loader at a time.
        if (this._textureBadge != null)
        {
            this._textureBadge.Release();
        }

        this._textureBadge = new App.Layout.TextureLoader(this._controller.GetPlayerClubNotice());
        // The render condition always returns true, so the texture is applied as soon as it is
        // ready.
        this._textureBadge.ApplyWhenReady(this.Texture_medal, new App.Layout.TextureLoader.RenderCondition(() => { return true; }));
    }
}
