/*
 * Holds a hint text and a showing flag, which it exposes through Name and IsReady. ShowHint sets
 * both and StartRoutine clears the flag, each redrawing the hint root if one is held. Without a
 * root, ShowHint starts CreateRoutine to ensure the UI. SetWaitingHintRoot redraws at once only
 * when a hint is pending.
 */
using System.Collections;
using UnityEngine;

namespace ListItems
{
    public class WaitingHintPage : ControllerBase
    {
        private UIWaitingHintRoot hintRoot;

        private string hintText;

        private bool isShowing;

        public WaitingHintPage(string name) : base(name)
        {
        }

        public override IEnumerator CreateRoutine()
        {
            return global::DanceGame.DialogManager.Instance().EnsureUI(typeof(UIWaitingHintRoot));
        }

        public void SetWaitingHintRoot(UIWaitingHintRoot root)
        {
            hintRoot = root;
            if (IsReady())
            {
                hintRoot.RefreshUI();
            }
        }

        public void ShowHint(string text)
        {
            isShowing = true;
            Debug.Log("Show");
            this.hintText = text;
            if (hintRoot != null)
            {
                hintRoot.RefreshUI();
            }
            else
            {
                // The text and flag are already set, so the pending hint can be shown once the
                // root arrives through SetWaitingHintRoot.
                Game.StartCoroutine(this.CreateRoutine());
            }
        }

        public void StartRoutine()
        {
            isShowing = false;
            Debug.Log("Hide");
            if (hintRoot != null)
            {
                hintRoot.RefreshUI();
            }
        }

        public string Name()
        {
            return this.hintText;
        }

        public bool IsReady()
        {
            return this.isShowing;
        }

        public static WaitingHintPage GetInstance()
        {
            return UIControllerProvider.GetWaitingHint();
        }
    }

    public class TextStyle
    {
        public global::App.Layout.TextureLoader Style;
        public string Text;
        public int FontSize;
        public Color TextColor;
    }
}
