/*
 * Keeps the current graphics level, which starts at 3, and a list of ILevelListener objects that
 * are told of each change. A listener that registers gets the current level at once.
 * SetCurrentLevel notifies all listeners only when the value differs. Register and Unregister
 * calls made during a notification go to pending lists and are applied at the start of the next
 * change, so the list is never altered while it is walked. IsVisible lets the first listener that
 * claims an object decide its visibility.
 */
using System;
using System.Collections;
using Metadata;
using UnityEngine;

namespace Activities
{
    internal class LevelManager
    {
        public static GfxLevelSetting LevelSetting;

        bool _hasNotifiedChanged;
        readonly ArrayList _listAll = new ArrayList();
        readonly ArrayList _listToRegister = new ArrayList();
        readonly ArrayList _listToUnregister = new ArrayList();

        // 默认Level=3
        int _currentLevel = 3;

        private LevelManager() { }

        public static LevelManager Instance = new LevelManager();

        public static GfxLevelSetting GetLevelSetting()
        {
            // Created on first use with four false flags per effect, one for each level from 0 to
            // 3.
            if (LevelSetting == null)
                LevelSetting = new GfxLevelSetting()
                {
                    MirroReflection = new bool[4],
                    PlayerEdgeLight = new bool[4],
                    CameraTransition = new bool[4],
                    ColorTransition = new bool[4],
                    DepthOfField = new bool[4],
                    FadeIn = new bool[4],
                    FadeOut = new bool[4],
                    Grayscale = new bool[4],
                    BloomLens = new bool[4],
                    MotionBlur = new bool[4],
                };
            return LevelSetting;
        }

        private void OnLevelChanged(int level)
        {
            Debug.Log("OnLevelChanged:" + level);

            // Pending changes are applied before the flag is set, so the Register and Unregister
            // calls made here act on the list directly.
            UpdateRegisteredList();
            // While this flag is set, Register and Unregister calls from inside ChangeToLevel go
            // to the pending lists instead of the list being walked.
            _hasNotifiedChanged = true;
            foreach (var obj in _listAll)
            {
                var mb = (ILevelListener) obj;
                mb.ChangeToLevel(level);
            }
            _hasNotifiedChanged = false;
        }

        public void Register(ILevelListener go)
        {
            if (_hasNotifiedChanged)
            {
                _AddToRegisterList(go);
                return;
            }
            // Duplicates are ignored, and only a newly added listener gets ChangeToLevel.
            if (_listAll.Contains(go))
            {
                return;
            }

            _listAll.Add(go);
            go.ChangeToLevel(_currentLevel);
        }

        public void Unregister(ILevelListener go)
        {
            if (_hasNotifiedChanged)
            {
                _AddToUnregisterList(go);
                return;
            }
            if (!_listAll.Contains(go))
            {
                return;
            }
            _listAll.Remove(go);
        }

        // 查询对象是否被管辖，并且返回当前级别对象是否可见
        public bool IsVisible(GameObject go, out bool visible)
        {
            foreach (var obj in _listAll)
            {
                var mb = (ILevelListener)obj;
                var taken = mb.GetVisible(go, _currentLevel, out visible);
                if (taken)
                    return true;
            }
            // With no claim, the object's own active flag is both the result and the visibility,
            // so an inactive unclaimed object returns false.
            visible = go.activeSelf;
            return go.activeSelf;
        }

        private void _AddToRegisterList(ILevelListener go)
        {
            // A register queued after an unregister of the same listener cancels that unregister,
            // so the later call wins.
            if (_listToUnregister.Contains(go))
            {
                _listToUnregister.Remove(go);
            }
            if (_listToRegister.Contains(go))
            {
                return;
            }
            _listToRegister.Add(go);
        }

        private void _AddToUnregisterList(ILevelListener go)
        {
            if (_listToRegister.Contains(go))
            {
                _listToRegister.Remove(go);
            }

            if (_listToUnregister.Contains(go))
            {
                return;
            }
            _listToUnregister.Add(go);
        }

        private void UpdateRegisteredList()
        {
            // Unregisters are applied before registers, and Register's Contains check stops a
            // listener that is already listed from being added twice.
            foreach (var obj in _listToUnregister)
            {
                if(obj != null)
                    Unregister((ILevelListener)obj);
            }
            _listToUnregister.Clear();
            foreach (var obj in _listToRegister)
            {
                if (obj != null)
                    Register((ILevelListener)obj);
            }
            _listToRegister.Clear();
        }

        public int GetCurrentLevel()
        {
            return this._currentLevel;
        }

        public void SetCurrentLevel(int value)
        {
            Debug.Log("_currentLevel:" + value);
            if (this._currentLevel == value)
                return;
            this._currentLevel = value;
            OnLevelChanged(this._currentLevel);
        }
    }
}
