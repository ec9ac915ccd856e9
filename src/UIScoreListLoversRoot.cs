/*
 * Root that creates the lovers results dialog and registers itself as the controller's LoversView
 * after init, clearing that link on release or destruction. Show forwards visibility to the
 * dialog.
 */
using ListItems;

/// <summary>
/// 结算界面，脚本挂载物体的对象名称
/// </summary>
public class UIScoreListLoversRoot : MBRootBase
{
    private LoversScoreListController _controller;
    private UIScoreListLovers _dlgLovers;

    void OnDestroy()
    {
        _controller.LoversView = null;
    }

    protected override void OnPreInit()
    {
        _controller = UIControllerManager.GetUIController<LoversScoreListController>("UILoversScoreListController");
        // The dialog must be created here, before Show is called, since Show forwards straight to
        // it.
        _dlgLovers = CreateDialog<UIScoreListLovers>(UIScoreListLovers.DialogName).GetComponent<UIScoreListLovers>();
    }

    protected override void OnPostInit()
    {
        _controller.LoversView = this;
    }

    protected override void OnRelease()
    {
        _controller.LoversView = null;
    }

    public void Show(bool isShow)
    {
        _dlgLovers.Show(isShow);
    }


}
