/*
 * Turns four inspector-assigned groups of objects on or off by graphics level, 0 to 3, and mirrors
 * each change on MBObjectDisplayLevel. The static methods work through the instance registered in
 * Awake and cleared in OnDestroy; with none registered they change no objects here.
 */
using UnityEngine;

internal class MBGFXSetting : MonoBehaviour
{
	public GameObject[] level0GameObjects;

	public GameObject[] level1GameObjects;

	public GameObject[] level2GameObjects;

	public GameObject[] level3GameObjects;

	private void Awake()
	{
		MBGFXSetting.Instance = this;
	}

	private void OnDestroy()
	{
		MBGFXSetting.Instance = null;
	}

	/// <summary>
	/// Levels up to the given one are enabled and higher ones disabled; e.g. level 1 enables groups
	/// 1 and 0 and disables 2 and 3, while level 3 disables nothing.
	/// </summary>
	public static void EnableAll(int level)
	{
		for (int i = level; i >= 0; i--)
		{
			MBGFXSetting._EnableGFX(i);
		}
		MBGFXSetting._DisableAll(level + 1);
		MBObjectDisplayLevel.EnableAll(level);
	}

	public static void _DisableAll(int level)
	{
		for (int i = level; i < 4; i++)
		{
			MBGFXSetting._DisableGFX(i);
		}
		MBObjectDisplayLevel.DisableAll(level);
	}

	private static void _EnableGFX(int level)
	{
		GameObject[] array = MBGFXSetting._GetGFX(level);
		if (array == null)
		{
			return;
		}
		GameObject[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			GameObject gameObject = array2[i];
			// Only objects whose active state differs are switched, and null entries are skipped.
			if (null != gameObject && !ExtendedGameObject.GetActive(gameObject))
			{
				ExtendedGameObject.SetActiveDeeply(gameObject, true);
			}
		}
	}

	private static void _DisableGFX(int level)
	{
		GameObject[] array = MBGFXSetting._GetGFX(level);
		if (array == null)
		{
			return;
		}
		GameObject[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			GameObject gameObject = array2[i];
			if (null != gameObject && ExtendedGameObject.GetActive(gameObject))
			{
				ExtendedGameObject.SetActiveDeeply(gameObject, false);
			}
		}
	}

	/// <summary>
	/// Levels outside 0 to 3 yield null, so they are ignored.
	/// </summary>
	private static GameObject[] _GetGFX(int level)
	{
		if (null == MBGFXSetting.Instance)
		{
			return null;
		}
		GameObject[] result = null;
		switch (level)
		{
		case 0:
			result = MBGFXSetting.Instance.level0GameObjects;
			break;
		case 1:
			result = MBGFXSetting.Instance.level1GameObjects;
			break;
		case 2:
			result = MBGFXSetting.Instance.level2GameObjects;
			break;
		case 3:
			result = MBGFXSetting.Instance.level3GameObjects;
			break;
		}
		return result;
	}

	private static MBGFXSetting Instance
	{
		get;
		set;
	}
}
