/*
 * Backs a covered selection list. Show rebuilds the options from the given items, finds the one
 * whose value matches the current value, stores the result callback and opens the
 * UICoveredSelectRoot dialog. Select records the picked index and marks it confirmed. Name then
 * reports the selected value and that flag to the stored callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DanceGame;
using App.Layout;
using Metadata;

namespace ActivityControllers
{
    public class SelectListController : ListItems.ControllerBase
    {
        public string Title;
        public List<SelectOption> options = new List<SelectOption>();
        /// <summary>
        /// False until Select runs after the latest Show, so the callback can tell a real pick from
        /// a close.
        /// </summary>
        private bool confirmed;
        private Action<object, bool> callback;
        private UICoveredSelectRoot view;
        private int selectedIndex;

        /// <summary>
        /// Returns the selected index; Name reads the selection through it.
        /// </summary>
        public int StartRoutine()
        {
            return this.selectedIndex;
        }

        private void SetSelectedIndex(int g)
        {
            this.selectedIndex = g;
        }

        public SelectListController(string g) : base(g)
        {
        }

        public void Show(CoverSelectConfig.InterfaceString g, IEnumerable<SelectItem> k, object l, Action<object, bool> n, SelectOption.EnableDelegate o)
        {
            this.Title = g.title;
            // The labels of the previous options are released before the list is cleared, so each
            // Show frees the textures of the last one.
            using (List<SelectOption>.Enumerator enumerator = this.options.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.Label.Release();
                }
            }
            this.options.Clear();
            int t = 0;
            using (IEnumerator<SelectItem> enumerator2 = k.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    SelectItem current = enumerator2.Current;
                    this.options.Add(new SelectOption
                    {
                        Value = current.Value,
                        Label = new TextureLoader(current.Title),
                        enableCheck = o
                    });
                    // When several items match, the last one wins: values A, B, B with current
                    // value B give index 2. With a null current value or no match, the index stays
                    // 0.
                    if (l != null && object.Equals(current.Value, l))
                    {
                        t = this.options.Count - 1;
                    }
                }
            }
            this.SetSelectedIndex(t);
            this.callback = n;
            this.confirmed = false;
            this.OpenView();
        }

        public void SetView(UICoveredSelectRoot g)
        {
            this.view = g;
        }

        public void Select(int g)
        {
            this.SetSelectedIndex(g);
            this.confirmed = true;
        }

        /// <summary>
        /// Passes the selected option's value and the confirmed flag to the callback; at least one
        /// option must exist for the index to be valid.
        /// </summary>
        public void Name()
        {
            if (this.callback != null)
            {
                this.callback.Invoke(this.options[this.StartRoutine()].Value, this.confirmed);
            }
        }

        private void OpenView()
        {
            DialogManager.Instance().GetUI(typeof(UICoveredSelectRoot), new Action<Component>(this.OnViewLoaded));
        }

        private void OnViewLoaded(Component g)
        {
            // The view must have been attached with SetView before the dialog is delivered,
            // because it is used without a null check.
            this.view.ShowUp();
        }

        public class SelectItem
        {
            public string Title;

            public object Value;
        }

        public class SelectOption : ListItemData
        {
            public delegate bool EnableDelegate(object f);

            public TextureLoader Label;

            public SelectListController.SelectOption.EnableDelegate enableCheck;

            public object Value;

            /// <summary>
            /// An option with no check is always enabled; otherwise the check decides, using the
            /// option's value.
            /// </summary>
            public bool IsEnabled()
            {
                return this.enableCheck == null || this.enableCheck(this.Value);
            }
        }
    }
}
