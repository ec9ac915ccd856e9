/*
 * Attaches MBCollector to the root, keeps the root across scene loads and records it in
 * Game.Instance.UIPrefabs_Data.
 */
using UnityEngine;

internal static class UICommonPrefabsInitScript {
	public static void Initialise(GameObject root) {
		root.AddComponent<MBCollector>();
		GameObject.DontDestroyOnLoad(root);
		Game.Instance.UIPrefabs_Data.Add(root);
	}
}
