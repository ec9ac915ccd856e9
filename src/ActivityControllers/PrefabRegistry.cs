using UnityEngine;

namespace ActivityControllers
{
	/// <summary>
	/// Keeps the roots of the shared UI prefabs across scene loads: the common prefabs root and the
	/// modal panel backdrop root, which CommonPrefabs.ReleaseAll destroys.
	/// </summary>
	internal static class PrefabRegistry
	{
		public static void Register(string key, GameObject root)
		{
			switch (key)
			{
				case "UICommonPrefabsInitScript":
					CommonPrefabs.Instance.destroyableA = root;
					break;
				case "MBRootModelPanelBack":
					CommonPrefabs.Instance.destroyableB = root;
					break;
				default:
					return;
			}
			Object.DontDestroyOnLoad(root);
		}
	}
}
