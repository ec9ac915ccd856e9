/*
 * Shows the player's own texture in a modal dialog with back and change buttons.
 */
using UnityEngine;

public class UIImageViewerSelf : MBDlgBase
{
    public const string DialogName = "dialog_checkMyHDHeadImage";

    // UI元素
    private UITexture Texture;
    private UIImageButton Button_change;
    private UIImageButton Button_back;

    public UIImageViewerSelf()
    {
    }

    protected override void OnPostInit()
    {
        _InitUIComponent();

        _RegisterEvent();
    }
      
    public void ShowDialog(Texture texture)
    {
        // Alpha reset and the redraw request come before DoModal so the dialog opens with the new
        // image visible.
        Texture.alpha = 1;
        Texture.mainTexture = texture;
        Texture.MarkAsChanged();

        DoModal();
    }

    private void _InitUIComponent()
    {
        MBDlgBase root = GetComponent<MBDlgBase>();

        if (root != null)
        {
            Texture = root.GetDlgItem<UITexture>("Texture");
            Button_change = root.GetDlgItem<UIImageButton>("Button_change");
            Button_back = root.GetDlgItem<UIImageButton>("Button_back");
        }
    }

    private void _RegisterEvent()
    {
        UIEventListener.Get(Button_change.gameObject).onClick += delegate(GameObject g)
        {
            // Change asks the personal info root to take a new photo, then hides this viewer.
            UIPersonalInfoRoot.Instance.TakePhoto();
            Show(false);
        };

        UIEventListener.Get(Button_back.gameObject).onClick += delegate(GameObject g)
        {
            Show(false);
        };
    }
}
