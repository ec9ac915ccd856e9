/*
 * Opens the item synthesis, quick-synthesis and gift-bag screens on a UISyntheticRoot and passes
 * it the server's ItemCombine_Re replies. Each Open method waits for DialogManager to supply the
 * window and forwards the call only if SetSyntheticRoot has given a root. SetSyntheticRoot also
 * sets the controller's Ready flag from whether that root exists.
 */
using Metadata;
using Activities;
using DanceGame;
using LANRAREL;

namespace ListItems
{
    internal class SyntheticController : ControllerBase
    {
        private UISyntheticRoot syntheticRoot;

        public SyntheticController(string u) : base(u)
        {
            // Registers OnItemCombined under this controller's name for ItemCombine_Re replies.
            MessageBus.Register(u, ItemCombine_Re.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnItemCombined));
        }

        /// <summary>
        /// The server's answer to a synthesis: a success goes to the crafting screen, a refusal
        /// shows the server's error.
        /// </summary>
        private bool OnItemCombined(Command command)
        {
            ItemCombine_Re r = (ItemCombine_Re)command;
            if (r.retcode == 0)
            {
                this.OnSyntheticResult(r);
            }
            else
            {
                SysMessageController.PopupById(r.retcode);
            }
            // Returning true in both branches reports the reply as handled.
            return true;
        }

        #region functions

        /// <summary>
        /// Opens the viewer at two catalog positions; -1 is the default for both.
        /// </summary>
        public void OpenSyntheticViewer(int catalog1 = -1, int catalog2 = -1)
        {
            DialogManager.Instance().GetUI(typeof (UISyntheticRoot), delegate(UnityEngine.Component obj)
            {
                if (this.syntheticRoot != null)
                {
                    this.syntheticRoot.ShowSyntheticViewer(catalog1, catalog2);
                }
            });
        }

        public void OpenQuickSynthetic(int itemID)
        {
            DialogManager.Instance().GetUI(typeof (UISyntheticRoot), delegate(UnityEngine.Component obj)
            {
                if (this.syntheticRoot != null)
                {
                    this.syntheticRoot.ShowQuickSynthetic(itemID);
                }
            });
        }

        public void OpenSynthetic(string name, ItemSyntheticFormulaTemplate itemTemplate)
        {
            DialogManager.Instance().GetUI(typeof (UISyntheticRoot), delegate(UnityEngine.Component obj)
            {
                if (this.syntheticRoot != null)
                {
                    this.syntheticRoot.ShowSynthetic(name, itemTemplate);
                }
                // Fires the guide event named "OpenSyntheticItem" plus the formula id even when no
                // root is set; a null itemTemplate would throw here.
                Gameplay.PlayerGuideManager.Instance().TryTriggerEvent("OpenSyntheticItem" + itemTemplate.id);
            });
        }

        public void OpenGiftBagViewer(GiftBagTemplate template)
        {
            DialogManager.Instance().GetUI(typeof (UISyntheticRoot), delegate(UnityEngine.Component obj)
            {
                if (this.syntheticRoot != null)
                {
                    this.syntheticRoot.ShowGiftBagViewer(template);
                }
            });
        }

        /// <summary>
        /// Closes every synthesis panel when a root exists.
        /// </summary>
        public void StartRoutine()
        {
            if (this.syntheticRoot != null)
            {
                this.syntheticRoot.CloseAll();
            }
        }

        #endregion

        /// <summary>
        /// No creation routine; it returns null.
        /// </summary>
        public override System.Collections.IEnumerator CreateRoutine()
        {
            return null;
        }

        /// <summary>
        /// A null component marks the controller not ready; any other component marks it ready.
        /// </summary>
        public void SetSyntheticRoot(UISyntheticRoot component)
        {
            this.syntheticRoot = component;
            if (this.syntheticRoot == null)
            {
                this.Ready = false;
            }
            else
            {
                Ready = true;
            }
        }

        public void ShowItem(int itemID, ItemDisplay display)
        {
            if (this.syntheticRoot != null)
            {
                this.syntheticRoot.ShowItem(itemID, display);
            }
        }

        /// <summary>
        /// Dropped silently while no root is set.
        /// </summary>
        public void OnSyntheticResult(ItemCombine_Re r)
        {
            if (this.syntheticRoot != null)
            {
                this.syntheticRoot.OnSynthetic(r);
            }
        }
    }
}
