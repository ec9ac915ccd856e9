/*
 * Shows a given texture in a modal dialog whose only button, back, hides it.
 */
using UnityEngine;

public class UIImageViewerOther : MBDlgBase
{
    public const string DialogName = "dialog_checkOthersHDHeadImage";

    private UITexture Texture;
    private UIImageButton Button_back;

    public UIImageViewerOther()
    {
    }

    protected override void OnPostInit()
    {
        _InitUIComponent();

        _RegisterEvent();
    }
      
    public void ShowDialog(Texture texture)
    {
        // Alpha is forced to 1 and MarkAsChanged is called so the new texture is drawn visibly
        // before DoModal opens the dialog.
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
            Button_back = root.GetDlgItem<UIImageButton>("Button_back");
        }
    }

    private void _RegisterEvent()
    {
        UIEventListener.Get(Button_back.gameObject).onClick += delegate(GameObject g)
        {
            Show(false);
        };
    }
}
