/*
 * Keeps this component registered with LevelManager only while enabled, and calls
 * _UpdateBloomEnable on every scene load or level change. GetVisible sets visible to false and
 * returns false.
 */
using UnityEngine;
using Activities;

internal class MBSwitchBloom: MonoBehaviour, ILevelListener {
private void OnLevelWasLoaded(int level) {
		_UpdateBloomEnable();
	}
	
	private void OnEnable() {
		LevelManager.Instance.Register(this);
	}
 
	private void OnDisable() {
		LevelManager.Instance.Unregister(this);
	}
	
	public void ChangeToLevel(int level) {
		_UpdateBloomEnable();
	}
	
	public bool GetVisible(GameObject go, int level, out bool visible) {
		visible = false;
		return false;
	}
	
	private void _UpdateBloomEnable() {
	}
}
