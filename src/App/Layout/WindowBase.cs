/*
 * Gives a window typed event dispatch and thin accessors over its UI components. Handlers live in
 * ten dictionaries keyed by WindowEvent, one per delegate signature; AddHandler chains delegates
 * into them, SetEventAction fills them from the trigger's EventAttribute methods when Create runs,
 * and each Raise overload invokes the matching chain with this window and its GameObject. Each
 * component region caches a component found on the trigger's object or its children (slider and
 * texture start from the window's GameObject), and its accessors do nothing or return a default
 * such as an empty string, 0, null or white when that component is absent.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Gameplay;

namespace App.Layout {
    internal partial class WindowBase<T> where T : MBWindow<T> {
        #region Event

        private UICheckbox mCheckbox;

        /// <summary>
        /// Each entry holds one multicast delegate per event, so several handlers for the same
        /// WindowEvent run in the order they were added.
        /// </summary>
        public Dictionary<WindowEvent, ClickHandler> clickHandlers = new Dictionary<WindowEvent, ClickHandler>();
        public Dictionary<WindowEvent, BoolHandler> boolHandlers = new Dictionary<WindowEvent, BoolHandler>();
        public Dictionary<WindowEvent, IntHandler> intHandlers = new Dictionary<WindowEvent, IntHandler>();
        public Dictionary<WindowEvent, FloatHandler> floatHandlers = new Dictionary<WindowEvent, FloatHandler>();
        public Dictionary<WindowEvent, Vector2Handler> vector2Handlers = new Dictionary<WindowEvent, Vector2Handler>();
        public Dictionary<WindowEvent, StringHandler> stringHandlers = new Dictionary<WindowEvent, StringHandler>();
        public Dictionary<WindowEvent, AtlasStringHandler> atlasHandlers = new Dictionary<WindowEvent, AtlasStringHandler>();
        public Dictionary<WindowEvent, GameObjectHandler> gameObjectHandlers = new Dictionary<WindowEvent, GameObjectHandler>();
        public Dictionary<WindowEvent, ObjectHandler> objectHandlers = new Dictionary<WindowEvent, ObjectHandler>();
        public Dictionary<WindowEvent, ColorHandler> colorHandlers = new Dictionary<WindowEvent, ColorHandler>();


        /// <summary>
        /// Every handler receives the window and its GameObject first; any further parameters carry
        /// the raised value.
        /// </summary>
        public delegate void ClickHandler(WindowBase<T> go, GameObject param0);

        public delegate void BoolHandler(WindowBase<T> go, GameObject param0, bool param1);

        public delegate void IntHandler(WindowBase<T> go, GameObject param0, int param1);

        public delegate void FloatHandler(WindowBase<T> go, GameObject param0, float param1);

        public delegate void Vector2Handler(WindowBase<T> go, GameObject param0, Vector2 param1);

        public delegate void StringHandler(WindowBase<T> go, GameObject param0, string param1);

        public delegate void AtlasStringHandler(WindowBase<T> go, GameObject param0, UIAtlas param1, string param2);

        public delegate void GameObjectHandler(WindowBase<T> go, GameObject param0, GameObject param1);

        public delegate void ObjectHandler(WindowBase<T> go, GameObject param0, object param1);

        public delegate void ColorHandler(WindowBase<T> go, GameObject param0, Color param1);

        /// <summary>
        /// Run by WebCoroutine after a downloaded texture has been applied.
        /// </summary>
        public delegate void DownloadCallback();


        public void Check() {
            if (null == GetCheckbox()) {
                return;
            }
            mCheckbox.isChecked = true;
        }

        public void Uncheck() {
            if (null == GetCheckbox()) {
                return;
            }
            mCheckbox.Reset();
        }

        public bool IsChecked() {
            if (null == GetCheckbox()) {
                return false;
            }
            return mCheckbox.isChecked;
        }

        /// <summary>
        /// Searches only the trigger's own object, not its children. A found checkbox is cached; a
        /// missing one is not, so the lookup repeats on every call until one exists.
        /// </summary>
        private UICheckbox GetCheckbox() {
            if (mCheckbox != null) {
                return mCheckbox;
            }
            MonoBehaviour mono = GetEventTrigger() as MonoBehaviour;
            if (null == mono) {
                return null;
            }
            mCheckbox = mono.GetComponent<UICheckbox>();
            return mCheckbox;
        }

        /// <summary>
        /// Picks the typed overload by the delegate's runtime type; a delegate of any other type,
        /// or a null one, is ignored without error. SetEventByRefelection relies on this to
        /// register the handlers it builds as plain Delegate values.
        /// </summary>
        public void AddHandler(WindowEvent type, Delegate action) {
            if (action is ClickHandler) {
                AddHandler(type, (ClickHandler)action);
            }
            else if (action is BoolHandler) {
                AddHandler(type, (BoolHandler)action);
            }
            else if (action is IntHandler) {
                AddHandler(type, (IntHandler)action);
            }
            else if (action is FloatHandler) {
                AddHandler(type, (FloatHandler)action);
            }
            else if (action is Vector2Handler) {
                AddHandler(type, (Vector2Handler)action);
            }
            else if (action is StringHandler) {
                AddHandler(type, (StringHandler)action);
            }
            else if (action is GameObjectHandler) {
                AddHandler(type, (GameObjectHandler)action);
            }
            else if (action is AtlasStringHandler) {
                AddHandler(type, (AtlasStringHandler)action);
            }
            else if (action is ObjectHandler) {
                AddHandler(type, (ObjectHandler)action);
            }
            else if (action is ColorHandler) {
                AddHandler(type, (ColorHandler)action);
            }
        }

        /// <summary>
        /// TryGetValue leaves actionTemp null for an unknown event, so the first handler is added
        /// as a new entry; later ones are combined with += and written back, because combining
        /// builds a new delegate rather than changing the stored one. The other typed AddHandler
        /// overloads follow the same steps on their own dictionaries.
        /// </summary>
        public void AddHandler(WindowEvent type, ClickHandler action) {
            ClickHandler actionTemp;
            clickHandlers.TryGetValue(type, out actionTemp);
            if (actionTemp == null) {
                clickHandlers.Add(type, action);
            }
            else {
                actionTemp += action;
                clickHandlers[type] = actionTemp;
            }
        }

        public void AddHandler(WindowEvent type, BoolHandler action) {
            BoolHandler actionTemp;
            boolHandlers.TryGetValue(type, out actionTemp);
            if (actionTemp == null) {
                boolHandlers.Add(type, action);
            }
            else {
                actionTemp += action;
                boolHandlers[type] = actionTemp;
            }
        }

        public void AddHandler(WindowEvent type, IntHandler action) {
            IntHandler actionTemp;
            intHandlers.TryGetValue(type, out actionTemp);
            if (actionTemp == null) {
                intHandlers.Add(type, action);
            }
            else {
                actionTemp += action;
                intHandlers[type] = actionTemp;
            }
        }

        public void AddHandler(WindowEvent type, FloatHandler action) {
            FloatHandler actionTemp;
            floatHandlers.TryGetValue(type, out actionTemp);
            if (actionTemp == null) {
                floatHandlers.Add(type, action);
            }
            else {
                actionTemp += action;
                floatHandlers[type] = actionTemp;
            }
        }

        public void AddHandler(WindowEvent type, Vector2Handler action) {
            Vector2Handler actionTemp;
            vector2Handlers.TryGetValue(type, out actionTemp);
            if (actionTemp == null) {
                vector2Handlers.Add(type, action);
            }
            else {
                actionTemp += action;
                vector2Handlers[type] = actionTemp;
            }
        }

        public void AddHandler(WindowEvent type, AtlasStringHandler action) {
            AtlasStringHandler actionTemp;
            atlasHandlers.TryGetValue(type, out actionTemp);
            if (actionTemp == null) {
                atlasHandlers.Add(type, action);
            }
            else {
                actionTemp += action;
                atlasHandlers[type] = actionTemp;
            }
        }

        public void AddHandler(WindowEvent type, StringHandler action) {
            StringHandler actionTemp;
            stringHandlers.TryGetValue(type, out actionTemp);
            if (actionTemp == null) {
                stringHandlers.Add(type, action);
            }
            else {
                actionTemp += action;
                stringHandlers[type] = actionTemp;
            }
        }

        public void AddHandler(WindowEvent type, GameObjectHandler action) {
            GameObjectHandler actionTemp;
            gameObjectHandlers.TryGetValue(type, out actionTemp);
            if (actionTemp == null) {
                gameObjectHandlers.Add(type, action);
            }
            else {
                actionTemp += action;
                gameObjectHandlers[type] = actionTemp;
            }
        }

        public void AddHandler(WindowEvent type, ObjectHandler action) {
            ObjectHandler actionTemp;
            objectHandlers.TryGetValue(type, out actionTemp);
            if (actionTemp == null) {
                objectHandlers.Add(type, action);
            }
            else {
                actionTemp += action;
                objectHandlers[type] = actionTemp;
            }
        }

        public void AddHandler(WindowEvent type, ColorHandler action) {
            ColorHandler actionTemp;
            colorHandlers.TryGetValue(type, out actionTemp);
            if (actionTemp == null) {
                colorHandlers.Add(type, action);
            }
            else {
                actionTemp += action;
                colorHandlers[type] = actionTemp;
            }
        }

        /// <summary>
        /// Removes every registered handler of every signature.
        /// </summary>
        public void ClearHandlers() {
            // This also drops the handlers registered from EventAttribute methods during Create.
            clickHandlers.Clear();
            boolHandlers.Clear();
            intHandlers.Clear();
            floatHandlers.Clear();
            vector2Handlers.Clear();
            stringHandlers.Clear();
            gameObjectHandlers.Clear();
            atlasHandlers.Clear();
            objectHandlers.Clear();
            colorHandlers.Clear();
        }

        /// <summary>
        /// Does nothing when no handler is registered for the event. Handlers run in registration
        /// order, and an exception in one stops the ones after it. Only the click dictionary is
        /// consulted, so a handler stored under the same event with another signature is not run.
        /// </summary>
        public void Raise(WindowEvent type) {
            ClickHandler action;
            clickHandlers.TryGetValue(type, out action);
            if (action != null) {
                action(this, GetGameObject());
            }
        }

        public void Raise(WindowEvent type, bool param) {
            BoolHandler action;
            boolHandlers.TryGetValue(type, out action);
            if (action != null) {
                action(this, GetGameObject(), param);
            }
        }

        public void Raise(WindowEvent type, int param) {
            IntHandler action;
            intHandlers.TryGetValue(type, out action);
            if (action != null) {
                action(this, GetGameObject(), param);
            }
        }

        public void Raise(WindowEvent type, float param) {
            FloatHandler action;
            floatHandlers.TryGetValue(type, out action);
            if (action != null) {
                action(this, GetGameObject(), param);
            }
        }

        public void Raise(WindowEvent type, Vector2 param) {
            Vector2Handler action;
            vector2Handlers.TryGetValue(type, out action);
            if (action != null) {
                action(this, GetGameObject(), param);
            }
        }

        public void Raise(WindowEvent type, UIAtlas param0, string param1) {
            AtlasStringHandler action;
            atlasHandlers.TryGetValue(type, out action);
            if (action != null) {
                action(this, GetGameObject(), param0, param1);
            }
        }

        public void Raise(WindowEvent type, string param) {
            StringHandler action;
            stringHandlers.TryGetValue(type, out action);
            if (action != null) {
                action(this, GetGameObject(), param);
            }
        }

        public void Raise(WindowEvent type, GameObject param) {
            GameObjectHandler action;
            gameObjectHandlers.TryGetValue(type, out action);
            if (action != null) {
                action(this, GetGameObject(), param);
            }
        }

        /// <summary>
        /// The overload is chosen at compile time by the argument's static type, so a string held
        /// in an object variable reaches the object handlers, not the string ones.
        /// </summary>
        public void Raise(WindowEvent type, object param) {
            ObjectHandler action;
            objectHandlers.TryGetValue(type, out action);
            if (action != null) {
                action(this, GetGameObject(), param);
            }
        }

        public void Raise(WindowEvent type, Color param) {
            ColorHandler action;
            colorHandlers.TryGetValue(type, out action);
            if (action != null) {
                action(this, GetGameObject(), param);
            }
        }

        /// <summary>
        /// Runs once from Create, after the trigger is set. GetMethods returns the trigger type's
        /// public methods, inherited ones included; GetCustomAttributes(false) reads only
        /// attributes declared on each method itself.
        /// </summary>
        private void SetEventAction() {
            // 获取反射事件事件
            if (GetEventTrigger() == null) {
                return;
            }
            Type temp = typeof(EventAttribute);
            Type type = GetEventTrigger().GetType();
            var mInfoTemp = type.GetMethods();
            foreach (var minfo in mInfoTemp) {
                var attrTemp = minfo.GetCustomAttributes(false);
                foreach (var attr in attrTemp) {
                    // The exact type is compared, so an attribute class derived from
                    // EventAttribute is not matched.
                    if (attr.GetType() != temp) {
                        continue;
                    }
                    SetEventByRefelection((attr as EventAttribute).EventType, minfo);
                    // Only the first EventAttribute on a method is used; further ones on the same
                    // method are skipped.
                    break;
                }
            }
        }

        /// <summary>
        /// Registers a method only if it has two to four parameters, the first exactly
        /// WindowBase&lt;T&gt; and the second exactly GameObject; the delegate type is then chosen
        /// by count and by the exact types of the rest, and any other shape is dropped silently.
        /// Example: Show(WindowBase&lt;T&gt; w, GameObject g, bool on) marked with an
        /// EventAttribute whose EventType is E becomes a BoolHandler under E, while the same method
        /// taking a double registers nothing.
        /// </summary>
        private void SetEventByRefelection(WindowEvent evType, MethodInfo m) {
            var p = m.GetParameters();
            if (p == null || (p.Length != 2 && p.Length != 3 && p.Length != 4)) {
                return;
            }
            if (typeof(WindowBase<T>) != p[0].ParameterType) {
                return;
            }
            if (typeof(GameObject) != p[1].ParameterType) {
                return;
            }
            // No target object is passed to CreateDelegate, so the marked methods are bound
            // without an instance of the trigger.
            Delegate delTemp = null;
            if (p.Length == 2) {
                {
                    delTemp = Delegate.CreateDelegate(typeof(ClickHandler), m);
                }
            }
            else if (p.Length == 3) {
                // The bool test stands apart from the chain below, but bool matches none of those
                // types, so a BoolHandler built here is kept.
                if (typeof(bool) == p[2].ParameterType) {
                    delTemp = Delegate.CreateDelegate(typeof(BoolHandler), m);
                }
                if (typeof(int) == p[2].ParameterType) {
                    delTemp = Delegate.CreateDelegate(typeof(IntHandler), m);
                }
                else if (typeof(float) == p[2].ParameterType) {
                    delTemp = Delegate.CreateDelegate(typeof(FloatHandler), m);
                }
                else if (typeof(Vector2) == p[2].ParameterType) {
                    delTemp = Delegate.CreateDelegate(typeof(Vector2Handler), m);
                }
                else if (typeof(string) == p[2].ParameterType) {
                    delTemp = Delegate.CreateDelegate(typeof(StringHandler), m);
                }
                else if (typeof(GameObject) == p[2].ParameterType) {
                    delTemp = Delegate.CreateDelegate(typeof(GameObjectHandler), m);
                }
                else if (typeof(object) == p[2].ParameterType) {
                    delTemp = Delegate.CreateDelegate(typeof(ObjectHandler), m);
                }
                else if (typeof(Color) == p[2].ParameterType) {
                    delTemp = Delegate.CreateDelegate(typeof(ColorHandler), m);
                }
            }
            else if (p.Length == 4 && typeof(UIAtlas) == p[2].ParameterType && typeof(string) == p[3].ParameterType) {
                delTemp = Delegate.CreateDelegate(typeof(AtlasStringHandler), m);
            }
            if (delTemp != null) {
                AddHandler(evType, delTemp);
            }
        }

        #endregion

        #region Label 组件

        private UILabel mLabel;

        public string GetText() {
            if (null == GetLabel()) {
                return string.Empty;
            }
            return mLabel.text;
        }

        public void SetText(string text) {
            if (null == GetLabel()) {
                return;
            }
            mLabel.text = text;
        }

        public Color GetLabelColor() {
            if (null == GetLabel()) {
                return Color.white;
            }
            return mLabel.color;
        }

        public void SetLabelColor(Color color) {
            if (null == GetLabel()) {
                return;
            }
            mLabel.color = color;
        }

        /// <summary>
        /// Looks on the trigger's object first, then depth-first through its children, and caches
        /// the first label found. A missing label is not cached, so the search repeats on each
        /// call.
        /// </summary>
        private UILabel GetLabel() {
            if (null == mLabel) {
                MonoBehaviour mono = GetEventTrigger() as MonoBehaviour;
                if (null == mono) {
                    return null;
                }
                mLabel = mono.GetComponent<UILabel>();
                if (null == mLabel) {
                    mLabel = mono.GetComponentInChildren<UILabel>();
                }
            }
            return mLabel;
        }

        #endregion

        #region MultiLabel

        /// <summary>
        /// The number last passed to SetDigits or SetDigitsLeft.
        /// </summary>
        private int txtNum = 0;
        /// <summary>
        /// Digit sprites indexed by the digit at the end of each child's name, slot 0 first; built
        /// once by GetNumber.
        /// </summary>
        private UISprite[] arrnumSprite;

        /// <summary>
        /// Returns 0 without digit sprites; otherwise the last stored number, which is kept even
        /// when a call had too few sprites to show it.
        /// </summary>
        public int GetValue() {
            if (GetNumber() == null) {
                return 0;
            }
            return txtNum;
        }

        public void SetDigits(int param, string name) {
            SetDigits(param, null, name);
        }

        /// <summary>
        /// Writes the number from the right: slot 0 gets the last character. Example: 305 with name
        /// "n" sets slot 0 to "n5", slot 1 to "n0", slot 2 to "n3" and hides every slot from 3 up.
        /// A number with more characters than slots leaves the sprites unchanged; a minus sign
        /// counts as a character and is appended to name like a digit.
        /// </summary>
        public void SetDigits(int param, UIAtlas atlasTemp, string name) {
            if (GetNumber() == null) {
                return;
            }
            txtNum = param;
            string strnum = txtNum.ToString();
            if (strnum.Length > arrnumSprite.Length) {
                return;
            }
            int j = 0;
            // A given atlas is applied to every slot, shown or hidden, before the sprite names
            // change.
            if (null != atlasTemp) {
                j = 0;
                for (; j < arrnumSprite.Length; j++) {
                    arrnumSprite[j].atlas = atlasTemp;
                }
            }
            for (j = 0; j < strnum.Length; j++) {
                arrnumSprite[j].spriteName = name + strnum[strnum.Length - 1 - j];
                arrnumSprite[j].gameObject.SetActive(true);
            }
            for (int i = j; i < arrnumSprite.Length; i++) {
                arrnumSprite[i].gameObject.SetActive(false);
            }
        }

        public void SetDigitsLeft(int param, string name) {
            SetDigitsLeft(param, null, name);
        }

        /// <summary>
        /// Same as SetDigits, but slot 0 gets the first character: 305 gives "n3", "n0", "n5" in
        /// slots 0 to 2.
        /// </summary>
        public void SetDigitsLeft(int param, UIAtlas atlasTemp, string name) {
            if (GetNumber() == null) {
                return;
            }
            txtNum = param;
            string strnum = txtNum.ToString();
            if (strnum.Length > arrnumSprite.Length) {
                return;
            }
            int i;
            if (null != atlasTemp) {
                i = 0;
                for (; i < arrnumSprite.Length; i++) {
                    arrnumSprite[i].atlas = atlasTemp;
                }
            }
            for (i = 0; i < strnum.Length; i++) {
                arrnumSprite[i].spriteName = name + strnum[i].ToString();
                arrnumSprite[i].gameObject.SetActive(true);
            }
            for (int j = i; j < arrnumSprite.Length; j++) {
                arrnumSprite[j].gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Collects every UISprite under the trigger, its own object included, and places each at
        /// the index given by the last character of its GameObject name, so "num2" goes to slot 2.
        /// Each such name must end in a digit below the number of sprites, or int.Parse or the
        /// array store throws; two sprites ending in the same digit leave the later one in that
        /// slot and another slot null. Once built, the array is kept even if empty.
        /// </summary>
        private UISprite[] GetNumber() {
            if (null == arrnumSprite) {
                MonoBehaviour mono = GetEventTrigger() as MonoBehaviour;
                if (null == mono) {
                    return null;
                }
                arrnumSprite = mono.GetComponentsInChildren<UISprite>();
                UISprite[] arr = new UISprite[arrnumSprite.Length];
                foreach (var sprite in arrnumSprite) {
                    string spName = sprite.gameObject.name;
                    string strnum = spName[spName.Length - 1].ToString();
                    int num = int.Parse(strnum);
                    arr[num] = sprite;
                }
                arrnumSprite = arr;
            }
            return arrnumSprite;
        }

        #endregion

        #region PopupList

        /// <summary>
        /// nPopIndex caches the position of the current selection so GetSelectedIndex can skip the
        /// search while it still matches.
        /// </summary>
        private UIPopupList mPopList;
        private int nPopIndex;

        public string GetSelection() {
            if (null == FindPopupList()) {
                return null;
            }
            return mPopList.selection;
        }

        public int GetItemCount() {
            if (null == FindPopupList()) {
                return 0;
            }
            return mPopList.items.Count;
        }

        /// <summary>
        /// Checks the cached index against the selection and searches the items only when they
        /// differ. Example: items A, B, C with cached index 0 and selection C gives 2. If the
        /// selection is not in the list, the old index is returned. The cached index must still
        /// fall within the items list.
        /// </summary>
        public int GetSelectedIndex() {
            if (null == FindPopupList()) {
                return 0;
            }
            if (mPopList.items[nPopIndex] != mPopList.selection) {
                for (int i = 0; i != mPopList.items.Count; i++) {
                    if (mPopList.items[i] == mPopList.selection) {
                        nPopIndex = i;
                        break;
                    }
                }
            }
            return nPopIndex;
        }

        public void SetSelectedIndex(int index) {
            // && binds tighter than ||, so this returns early only when there is no popup list, or
            // when the index is already current and still names the selection. index must be a
            // valid position in items.
            if (null == FindPopupList() || nPopIndex == index && mPopList.items[nPopIndex] == mPopList.selection) {
                return;
            }
            nPopIndex = index;
            mPopList.selection = mPopList.items[nPopIndex];
        }

        public UIPopupList FindPopupList() {
            if (null == mPopList) {
                MonoBehaviour mono = GetEventTrigger() as MonoBehaviour;
                if (null == mono) {
                    return null;
                }
                mPopList = mono.GetComponent<UIPopupList>();
                if (null == mPopList) {
                    mPopList = mono.GetComponentInChildren<UIPopupList>();
                }
            }
            return mPopList;
        }

        #endregion

        #region Sprite 组件

        private UISlicedSprite mSlicedSprite;

        public Color GetSliceColor() {
            if (null == FindSlicedSprite()) {
                return Color.white;
            }
            return mSlicedSprite.color;
        }

        public void SetSliceColor(Color color) {
            if (null == FindSlicedSprite()) {
                return;
            }
            mSlicedSprite.color = color;
        }

        public UIAtlas GetSliceAtlas() {
            if (null == FindSlicedSprite()) {
                return null;
            }
            return mSlicedSprite.atlas;
        }

        public void SetSliceAtlas(UIAtlas atlas) {
            if (null == FindSlicedSprite()) {
                return;
            }
            mSlicedSprite.atlas = atlas;
        }

        public string GetSliceSprite() {
            if (null == FindSlicedSprite()) {
                return string.Empty;
            }
            return mSlicedSprite.spriteName;
        }

        public void SetSliceSprite(string spriteName) {
            if (null == FindSlicedSprite()) {
                return;
            }
            mSlicedSprite.spriteName = spriteName;
        }

        /// <summary>
        /// GetComponentInChildren also checks the trigger's own object; GetComponent is tried only
        /// when that search finds nothing.
        /// </summary>
        public UISlicedSprite FindSlicedSprite() {
            if (null == mSlicedSprite) {
                MonoBehaviour mono = GetEventTrigger() as MonoBehaviour;
                if (null == mono) {
                    return null;
                }
                mSlicedSprite = mono.GetComponentInChildren<UISlicedSprite>();
                if (null == mSlicedSprite) {
                    mSlicedSprite = mono.GetComponent<UISlicedSprite>();
                }
            }
            return mSlicedSprite;
        }

        #endregion

        #region UISlider

        private UISlider mSlider;
        private UIFilledSprite mFilledSprite;

        /// <summary>
        /// The value is mirrored into the fill amount of a filled sprite found under the window, so
        /// both show the same value.
        /// </summary>
        public void SetSliderValue(float param) {
            if (null == FindSlider()) {
                return;
            }
            mSlider.sliderValue = param;
            if (null != mFilledSprite) {
                mFilledSprite.fillAmount = param;
            }
        }

        public void SetEventReceiver() {
            if (null == FindSlider()) {
                return;
            }
            mSlider.eventReceiver = GetGameObject();
        }

        public float GetSliderValue() {
            if (null == FindSlider()) {
                return 0.0f;
            }
            return mSlider.sliderValue;
        }

        /// <summary>
        /// Searches the window's GameObject, not the trigger's. The filled sprite is looked up
        /// alongside the slider but only while no slider is cached, so one added under the window
        /// afterwards is not picked up.
        /// </summary>
        public UISlider FindSlider() {
            if (mSlider != null) {
                return mSlider;
            }
            if (null == GetGameObject()) {
                return null;
            }
            mSlider = GetGameObject().GetComponent<UISlider>();
            if (null == mFilledSprite) {
                mFilledSprite = GetGameObject().GetComponentInChildren<UIFilledSprite>();
            }
            return mSlider;
        }

        #endregion

        #region UISprite 组件

        private UISprite mSprite;

        public string GetSpriteName() {
            if (null == FindSprite()) {
                return string.Empty;
            }
            return mSprite.spriteName;
        }

        /// <summary>
        /// MakePixelPerfect runs after the name change, once the new sprite is in place.
        /// </summary>
        public void SetSpriteName(string spriteName) {
            if (null == FindSprite()) {
                return;
            }
            mSprite.spriteName = spriteName;
            mSprite.MakePixelPerfect();
        }

        /// <summary>
        /// Looks on the trigger's object, then its children, and caches the first sprite found; a
        /// missing sprite is searched for again on the next call.
        /// </summary>
        public UISprite FindSprite() {
            if (null == mSprite) {
                MonoBehaviour mono = GetEventTrigger() as MonoBehaviour;
                if (null == mono) {
                    return null;
                }
                mSprite = mono.GetComponent<UISprite>();
                if (null == mSprite) {
                    mSprite = mono.GetComponentInChildren<UISprite>();
                }
            }
            return mSprite;
        }

        /// <summary>
        /// Changes one named sprite under the trigger and leaves the cached mSprite untouched; an
        /// unknown name does nothing.
        /// </summary>
        public void SetSpriteByName(string name, string spname) {
            UISprite named = GetSpriteByName(name);
            if (null == named) {
                return;
            }
            named.spriteName = spname;
            named.MakePixelPerfect();
        }

        /// <summary>
        /// Searches by name on every call; the result is not cached.
        /// </summary>
        private UISprite GetSpriteByName(string name) {
            UISprite found = null;
            {
                MonoBehaviour mono = GetEventTrigger() as MonoBehaviour;
                if (null == mono) {
                    return null;
                }
                // The child search also covers the trigger's own object; GetComponents is tried
                // only when it finds no match. The first sprite whose GameObject name equals name
                // wins.
                UISprite[] arrSprite = mono.GetComponentsInChildren<UISprite>();
                foreach (var sprite in arrSprite) {
                    if (name == sprite.gameObject.name) {
                        found = sprite;
                        break;
                    }
                }
                if (null == found) {
                    arrSprite = mono.GetComponents<UISprite>();
                    foreach (var sprite in arrSprite) {
                        if (name == sprite.gameObject.name) {
                            found = sprite;
                            break;
                        }
                    }
                }
            }
            return found;
        }

        #endregion

        #region UImesh

        private TextMesh mMesh;

        public string GetTextMeshText() {
            if (null == GetMesh()) {
                return string.Empty;
            }
            return mMesh.text;
        }

        public void SetTextMeshText(string text) {
            if (null == GetMesh()) {
                return;
            }
            mMesh.text = text;
        }

        /// <summary>
        /// Reads sharedMaterial, the material shared with other renderers, while SetTextMeshColor
        /// writes material, which gives this renderer its own copy on first use. The TextMesh's
        /// object must carry a MeshRenderer.
        /// </summary>
        public Color GetTextMeshColor() {
            if (null == GetMesh()) {
                return Color.white;
            }
            MeshRenderer meshRender = mMesh.gameObject.GetComponent<MeshRenderer>();
            return meshRender.sharedMaterial.color;
        }

        public void SetTextMeshColor(Color color) {
            if (null == GetMesh()) {
                return;
            }
            MeshRenderer meshRender = mMesh.gameObject.GetComponent<MeshRenderer>();
            meshRender.material.color = color;
        }

        private TextMesh GetMesh() {
            if (null == mMesh) {
                MonoBehaviour mono = GetEventTrigger() as MonoBehaviour;
                if (null == mono) {
                    return null;
                }
                mMesh = mono.GetComponent<TextMesh>();
                if (null == mMesh) {
                    mMesh = mono.GetComponentInChildren<TextMesh>();
                }
            }
            return mMesh;
        }

        #endregion

        #region webTexture

        /// <summary>
        /// webTexture records the most recent WebItem requested, so a running coroutine can tell
        /// whether its download is still wanted.
        /// </summary>
        private UITexture mTexture;
        private WebItem webTexture;

        public Texture GetTexture() {
            if (null == GetWebTexture()) {
                return null;
            }
            return mTexture.material.mainTexture;
        }

        public void SetTexture(Texture2D ttr) {
            if (null == GetWebTexture()) {
                return;
            }
            mTexture.material.mainTexture = ttr;
        }

        /// <summary>
        /// Each call replaces webTexture before starting a new coroutine on Game, so only the
        /// latest request applies its texture. Nothing happens without a UITexture under the
        /// window.
        /// </summary>
        public void LoadWebTexture(WebItem webitem, DownloadCallback endAct) {
            if (null == GetWebTexture()) {
                return;
            }
            webTexture = webitem;
            Game.StartCoroutine(WebCoroutine(webitem, endAct));
        }

        public void LoadWebTexture(WebItem webitem) {
            if (null == GetWebTexture()) {
                return;
            }
            webTexture = webitem;
            Game.StartCoroutine(WebCoroutine(webitem, null));
        }

        /// <summary>
        /// Toggles the object that holds the UITexture, which may be a child of the window's
        /// GameObject.
        /// </summary>
        public void SetVisible(bool state) {
            if (null == GetWebTexture()) {
                return;
            }
            mTexture.gameObject.SetActive(state);
        }

        /// <summary>
        /// Replaces the per-window material copy with a new material on the named shader, so any
        /// texture set on the old one is no longer shown.
        /// </summary>
        public void ApplyDefaultMaterial() {
            if (null == GetWebTexture()) {
                return;
            }
            mTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
        }

        /// <summary>
        /// Waits for the download, then gives up without applying the texture or calling endAct if
        /// a later LoadWebTexture has replaced webTexture in the meantime. Example: loading A and
        /// then B before A finishes lets only B's texture and callback through. A null webitem ends
        /// at once, also skipping endAct.
        /// </summary>
        IEnumerator WebCoroutine(WebItem webitem, DownloadCallback endAct) {
            if (webitem == null) {
                yield break;
            }
            yield return webitem.WaitForDownload();
            if (webTexture != webitem) {
                yield break;
            }
            // The callback runs whatever the cache returns.
            Texture2D tex = TextureCache.AcquireFromWeb(webitem);
            // mTexture is checked again because the component may have been destroyed during the
            // wait.
            if (null != mTexture) {
                mTexture.material.mainTexture = tex;
            }
            if (endAct != null) {
                endAct();
            }
        }

        /// <summary>
        /// Searches the window's GameObject, then its children. The found material is copied once
        /// so that assigning mainTexture changes only this window and not others sharing the
        /// original material.
        /// </summary>
        private UITexture GetWebTexture() {
            if (null != mTexture) {
                return mTexture;
            }
            if (null == GetGameObject()) {
                return null;
            }
            mTexture = GetGameObject().GetComponent<UITexture>();
            if (null == mTexture) {
                mTexture = GetGameObject().GetComponentInChildren<UITexture>();
            }
            if (null != mTexture && null != mTexture.material) {
                mTexture.material = new Material(mTexture.material);
            }
            return mTexture;
        }

        #endregion
    }
}
