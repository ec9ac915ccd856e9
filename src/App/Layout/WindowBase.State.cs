/*
 * Holds the state each window keeps: its hierarchy path, GameObject, trigger component, parent
 * window, an index and seven string-keyed caches, one per value type. Path, object, trigger and
 * parent have private setters and are filled in during creation; the index and caches can be read
 * and replaced publicly. The cache getters hand out the dictionaries themselves, so callers add
 * and read entries on them directly.
 */
using UnityEngine;
using System.Collections.Generic;

namespace App.Layout {
    //控制Window 行为   自己所属性，跟其他业务没有任何关系
    internal partial class WindowBase<T> where T : MBWindow<T> {
        private string path; //路径

        /// <summary>
        /// 路径
        /// </summary>
        public string GetPath() {
            return path;
        }

        private void SetPath(string value) {
            path = value;
        }

        private GameObject prefabGameObject; //拼好的GameObject

        /// <summary>
        /// 拼好的GameObject
        /// </summary>
        public GameObject GetGameObject() {
            return prefabGameObject;
        }

        private void SetGameObject(GameObject value) {
            prefabGameObject = value;
        }

        /// <summary>
        /// The behaviour component found or added by Create; the component lookups elsewhere in the
        /// class start from it.
        /// </summary>
        private IEventTrigger mWnd;

        public IEventTrigger GetEventTrigger() {
            return mWnd;
        }

        private void SetEventTrigger(IEventTrigger value) {
            mWnd = value;
        }

        private WindowBase<T> parentUI;

        public WindowBase<T> GetParent() {
            return parentUI;
        }

        private void SetParent(WindowBase<T> value) {
            parentUI = value;
        }

        //这个ui内当前用户的操作上下文,同一个UI多个成员身份使用
        private int paramsid;

        public int GetIndex() {
            return paramsid;
        }

        /// <summary>
        /// No range is checked; creation starts the index at 0.
        /// </summary>
        public void SetIndex(int value) {
            paramsid = value;
        }

        //UI布尔值cahace
        private Dictionary<string, bool> booleanUICache;

        /// <summary>
        /// Returns the live dictionary, so entries one caller adds are seen by every other holder
        /// of this window; it is null if a caller replaced it with null.
        /// </summary>
        public Dictionary<string, bool> GetBoolValues() {
            return booleanUICache;
        }

        /// <summary>
        /// All seven cache setters share the name SetBoolValues and are picked by the dictionary's
        /// value type, e.g. a Dictionary&lt;string, long&gt; argument lands in longUICache.
        /// </summary>
        public void SetBoolValues(Dictionary<string, bool> value) {
            booleanUICache = value;
        }

        //UI整型数值cache，主要不需要ui控件身上的cahce器而用的
        private Dictionary<string, int> intUICache;

        public Dictionary<string, int> GetIntValues() {
            return intUICache;
        }

        public void SetBoolValues(Dictionary<string, int> value) {
            intUICache = value;
        }

        //UI长整型数值cache，主要不需要ui控件身上的cahce器而用的
        private Dictionary<string, long> longUICache;

        public Dictionary<string, long> GetLongValues() {
            return longUICache;
        }

        public void SetBoolValues(Dictionary<string, long> value) {
            longUICache = value;
        }

        //UI浮点值cache，主要不需要ui控件身上的cahce器而用的
        private Dictionary<string, float> floatUICache;

        public Dictionary<string, float> GetFloatValues() {
            return floatUICache;
        }

        public void SetBoolValues(Dictionary<string, float> value) {
            floatUICache = value;
        }

        //坐标值缓存
        private Dictionary<string, Vector3> vectorUICache;

        public Dictionary<string, Vector3> GetVector3Values() {
            return vectorUICache;
        }

        public void SetBoolValues(Dictionary<string, Vector3> value) {
            vectorUICache = value;
        }

        //UI字符串值cache，主要不需要ui控件身上的cahce器而用的
        private Dictionary<string, string> stringUICache;

        public Dictionary<string, string> GetStringValues() {
            return stringUICache;
        }

        public void SetBoolValues(Dictionary<string, string> value) {
            stringUICache = value;
        }

        //UI对象值cache，主要不需要ui控件身上的cahce器而用的
        private Dictionary<string, object> objectUICache;

        public Dictionary<string, object> GetObjectValues() {
            return objectUICache;
        }

        public void SetBoolValues(Dictionary<string, object> value) {
            objectUICache = value;
        }

        /// <summary>
        /// Returns null when no GameObject is set, and also after it is destroyed, since Unity's
        /// null comparison treats destroyed objects as null.
        /// </summary>
        public Transform GetTransform() {
            if (null != GetGameObject()) {
                return GetGameObject().transform;
            }
            return null;
        }
    }
}
