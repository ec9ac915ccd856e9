/*
 * Wraps an existing scene object in a WindowBase<T> and attaches its behaviour component. The
 * name-based Create finds the object among root objects or under the parent window's transform,
 * then passes it to the main Create. That builds the wrapper, fetches or adds the component,
 * requires it to be an IEventTrigger, registers its EventAttribute methods and links it to a
 * trigger, returning null instead of throwing when a piece is missing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace App.Layout {
    internal partial class WindowBase<T> where T : MBWindow<T> {
        protected WindowBase(GameObject uiGameObject) {
            SetPath(ExtendedGameObject.GetPath(uiGameObject));
            SetGameObject(uiGameObject);
            InitData();
        }

        public static WindowBase<T> Create(string typeName, string uiName, WindowBase<T> parentUI) {
            GameObject uigo = null;
            // With no parent, the leading slash limits GameObject.Find to root objects, so uiName
            // "Main" matches a top-level Main but not a child called Main.
            if (parentUI == null) {
                GameObject root = GameObject.Find("/" + uiName);
                if (null == root) {
                    return null;
                }
                uigo = root.transform.gameObject;
            }
            else {
                Transform mboxroot = parentUI.GetTransform();
                if (null == mboxroot) {
                    return null;
                }
                Transform uiroot = mboxroot.Find(uiName);
                if (null == uiroot) {
                    return null;
                }
                uigo = uiroot.gameObject;
            }
            return Create(typeName, uigo, parentUI);
        }

        public static WindowBase<T> Create(string typeName, GameObject uiGameObject) {
            return Create(typeName, uiGameObject, null);
        }

        public static WindowBase<T> Create(string typeName, GameObject uiGameObject, WindowBase<T> parentUI) {
            if (null == uiGameObject) {
                Debug.Log("Window is null.");
                return null;
            }
            WindowBase<T> go = new WindowBase<T>(uiGameObject);
            go.SetParent(parentUI);
            Component mono = null;
            // When typeName names MBVoidWindow<T>, no component is looked up or added; otherwise
            // an existing component of that type is reused before one is added.
            if (typeName != typeof(MBVoidWindow<T>).ToString()) {
                mono = uiGameObject.GetComponent(typeName);
                if (null == mono) {
                    mono = uiGameObject.AddComponent(typeName);
                }
            }

            go.SetEventTrigger(mono as IEventTrigger);
            // A component that isn't an IEventTrigger, or none at all, makes Create log the type
            // name and return null, dropping the wrapper built above.
            if (go.GetEventTrigger() == null) {
                Debug.Log((typeName + " is not IEventTrigger"));
                return null;
            }
            go.SetEventAction();
            IEventTrigger target;
            if (parentUI == null) {
                target = go.GetEventTrigger();
            }
            else {
                target = parentUI.GetEventTrigger();
            }
            if (go.GetEventTrigger() != null) {
                go.GetEventTrigger().SetTriggerEvent(target);
            }

            return go;
        }

        private void InitData() {
            SetIndex(0);   //标识UI内当前上下文,同一个UI多个成员身份使用
            SetBoolValues(new Dictionary<string, bool>()); //布尔值缓存
            // Each SetBoolValues overload fills the cache whose value type matches the dictionary,
            // so this call sets the int cache.
            SetBoolValues(new Dictionary<string, int>()); //整型数缓存
            SetBoolValues(new Dictionary<string, long>()); //长整型数缓存
            SetBoolValues(new Dictionary<string, float>()); //浮点数缓存
            SetBoolValues(new Dictionary<string, Vector3>()); //坐标值缓存
            SetBoolValues(new Dictionary<string, string>());//字符串值缓存
            SetBoolValues(new Dictionary<string, object>());//对象值缓存
        }
    }
}
