/*
 * Renders one main-menu list entry from ConnectionTask data and handles clicks on it. OnUpdateItem
 * first has FindCtrls look up the child widgets by path. It then fills in the name, and either a
 * sprite icon or an action count and texture, depending on the option's Kind. A click runs the
 * option's ActionHandler with its SwitchModel, then hides the main menu and, for every kind except
 * Action, the action menu. Binding a proxy hands this item to ListItemBindingRegistry to apply its
 * item actions.
 */
using UnityEngine;
using DanceGame;
using ListItems;
using Metadata;
using ActivityControllers;
using Gameplay;

public class UIMenuListItem : UIListItemBase
{
    #region UI相关
    /// <summary>
    /// FindCtrls sets at most one of _icon and _texture: the texture when Texture_actionIcon
    /// exists, otherwise the sprite.
    /// </summary>
    private UISprite _icon;
    private UITexture _texture;
    private UILabel _actionNumber;
    private UILabel _name;

    /// <summary>
    /// 索引控件
    /// </summary>
    private void FindCtrls()
    {
        // _name marks that the lookups already ran, so the Find calls and the click hookup happen
        // once per instance, on the first OnUpdateItem.
        if (null == _name)
        {
            _name = gameObject.transform.Find("Image Button/Label").GetComponent<UILabel>();
            if (gameObject.transform.Find("Image Button/Label_actionNumber") != null)
            {
                _actionNumber = gameObject.transform.Find("Image Button/Label_actionNumber").GetComponent<UILabel>();
            }
            if (gameObject.transform.Find("Image Button/Texture_actionIcon") != null)
            {
                _texture = gameObject.transform.Find("Image Button/Texture_actionIcon").GetComponent<UITexture>();
            }
            else
            {
                _icon = gameObject.transform.Find("Image Button/Sprite_icon").GetComponent<UISprite>();
            }
            // onClick is assigned rather than added to, so it replaces any listener already on the
            // button.
            UIEventListener.Get(gameObject.transform.Find("Image Button").gameObject).onClick = OnCommand;
        }
    }
    #endregion
    protected override void OnBindProxy(ListItemProxy proxy)
    {
        ListItemBindingRegistry.Instance().ApplyItemActions(this.Proxy, this);
    }

    private void OnCommand(GameObject go)
    {
        if (null != this.Proxy)
        {
            // Data that is not a ConnectionTask gives null here; the handler is skipped, but the
            // menu hiding below still runs.
            ConnectionTask baseData = this.Proxy.GetItemData() as ConnectionTask;
            // The action callback runs before any menu is closed, and a missing handler only skips the
            // callback.
            if (null != baseData && null != baseData.Options.ActionHandler)
            {
                baseData.Options.ActionHandler(baseData.Options.SwitchModel);
            }
            MainMenuController controller = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
            if (controller.MainMenuShow)
            {
                controller.MainMenuHide();
            }
            // Player-menu actions leave the second menu open; every other kind, including entries
            // without ConnectionTask data, closes it when ActionMenuShow reports it open.
            if (null == baseData || baseData.Options.Kind != MainMenuController.MenuActionKind.Action)
            {
                if (controller.ActionMenuShow)
                {
                    controller.ActionMenuHide();
                }
            }
        }
    }

    protected override void OnUpdateItem(ListItemData d)
    {
        this.FindCtrls();
        ConnectionTask baseData = d as ConnectionTask;
        if (null != baseData)
        {
            this._name.text = baseData.Options.Name;
            // Menu entries clear the count label and use IconUrl as a sprite name. The branch
            // needs _icon, so items built with the texture child never take it.
            if (MainMenuController.MenuActionKind.Menu == baseData.Options.Kind && null != this._icon)
            {
                this._actionNumber.text = string.Empty;
                this._icon.spriteName = baseData.Options.IconUrl;
                // Pixel-perfect sizing runs only when a sprite name is set, so an empty IconUrl
                // keeps the sprite's current size.
                if (!ExtendedString.IsNullOrEmpty(baseData.Options.IconUrl)) {
                    this._icon.MakePixelPerfect();
                }
            }
            else if (baseData.Options.Kind == MainMenuController.MenuActionKind.Action)
            {
                // SwitchModel is tested against two template types; if it matches neither, the
                // count label and texture are left as they were.
                NonDanceActionSingleTemplate normal = baseData.Options.SwitchModel as NonDanceActionSingleTemplate;
                NonDanceActionInteractiveTemplate interactive = baseData.Options.SwitchModel as NonDanceActionInteractiveTemplate;
                if (null != normal)
                {
                    this._actionNumber.text = string.Empty;
                }
                if (null != interactive)
                {
                    // A positive cached value is shown as is; a missing key or a value of zero or
                    // less shows "0". For example, 3 shows "3" and -1 shows "0".
                    if (NonDanceActionManager.Instance().GetRestrictCache().ContainsKey(interactive))
                    {
                        if (NonDanceActionManager.Instance().GetRestrictCache()[interactive] > 0)
                        {
                            this._actionNumber.text = NonDanceActionManager.Instance().GetRestrictCache()[interactive].ToString();
                        }
                        else
                        {
                            this._actionNumber.text = "0";
                        }
                    }
                    else
                    {
                        this._actionNumber.text = "0";
                    }
                }
                if (null != normal || null != interactive)
                {
                    // When there is no renderable connection, the texture is hidden by setting its
                    // alpha to zero rather than being cleared.
                    if (null != baseData.Connection && baseData.Connection.IsRenderable())
                    {
                        baseData.Connection.ApplyTexture(_texture);
                    }
                    else
                    {
                        this._texture.alpha = 0;
                    }
                }
            }
        }
    }
}
