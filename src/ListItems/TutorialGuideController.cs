/*
 * Steps an NPC guide through a sequence of texts on the tutorial root and reports progress to a
 * caller-supplied callback. StartGuideWithSprites stores texts, sprites, callback and user data
 * and opens the UI, whose ready callback shows the first step only while no current room exists.
 * NextStep then advances, and HideGuide or the end of the texts hides the NPC. The callback
 * receives the user data with flags for skipped and finished.
 */
using UnityEngine;
using System.Collections;
using DanceGame;
using Gameplay;

namespace ListItems
{
    public class TutorialGuideController : ControllerBase
    {
        UITutorialRoot _tutorialRoot = null;
        object _userData = null;
        GuideCallback _callback = null;
        string[] _texts = null;
        string[] _sprites = null;
        int _index = 0;

        public TutorialGuideController(string canshu)
            : base(canshu)
        {

        }

        public override System.Collections.IEnumerator CreateRoutine()
        {
            return null;
        }

        public void StartGuide(GuideCallback callback, object userData, string[] texts)
        {
            // A single default sprite is used, so ShowStep gives every later step an empty sprite
            // name.
            this.StartGuideWithSprites(callback, userData, texts, new string[] { "tutorial_sprite_b01" });
        }

        public void StartGuideWithSprites(GuideCallback callback, object userData, string[] texts, string[] sprites)
        {
            // Null or empty texts leave the earlier guide state untouched and open nothing.
            if (texts != null && texts.Length > 0)
            {
                _userData = userData;
                _callback = callback;
                _texts = texts;
                _index = 0;
                if (sprites != null && sprites.Length > 0)
                {
                    _sprites = sprites;
                }
                else
                {
                    _sprites = new string[] { "tutorial_sprite_b01" };
                }
                DialogManager.Instance().GetUI(typeof(UITutorialRoot), OnTutorialRootOpened);
            }
        }

        public void HideGuide()
        {
            if (_tutorialRoot != null)
            {
                HideNpc();
            }
        }

        public void BindTutorialRoot(UITutorialRoot tutorialRoot)
        {
            _tutorialRoot = tutorialRoot;
        }

        public void NextStep()
        {
            _index++;
            // Example with two texts: the first NextStep moves to index 1, reports (false, false)
            // and shows it; the second reaches 2, reports finished, clears the callback and hides
            // the NPC.
            if (_texts.Length > _index)
            {
                if (_callback != null)
                {
                    _callback(_userData, false, false);
                }
                ShowStep(_index);
            }
            else
            {
                if (_callback != null)
                {
                    _callback(_userData, false, true);
                }
                _callback = null;
                HideNpc();
            }
        }

        /// <summary>
        /// A click on the guide's NPC moves to the next step.
        /// </summary>
        public new void Name()
        {
            NextStep();
        }

        public void SkipGuide()
        {
            if (_callback != null)
            {
                // finished is true once the index has passed the last text; skipping neither hides
                // the NPC nor clears the callback.
                _callback(_userData, true, _texts.Length <= _index);
            }
        }

        void ShowStep(int index)
        {
            if (_tutorialRoot != null && _texts.Length > index && index >= 0)
            {
                // Steps beyond the end of the sprite list get an empty sprite name.
                _tutorialRoot.ShowNPCForGuide(true, _texts[index], _sprites.Length > index ? _sprites[index] : string.Empty);
            }
        }

        void HideNpc()
        {
            if (_tutorialRoot != null)
            {
                _tutorialRoot.ShowNPCForGuide(false, string.Empty, string.Empty);
            }
        }

        void OnTutorialRootOpened(Component component)
        {
            // While a room is current the first step is not shown here; NextStep still shows later
            // steps.
            if (CurrentRoom.Instance() == null)
            {
                ShowStep(0);
            }
        }

        public delegate void GuideCallback(object userData, bool skipped, bool finished);
    }
}
