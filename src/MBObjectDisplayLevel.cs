/*
 * Sorts objects into display levels 0 to 3 in a static registry, so a whole level can be shown or
 * hidden at once. Each component registers under its clamped level in Awake and removes itself in
 * OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

internal class MBObjectDisplayLevel : MonoBehaviour
{
	public int level;

	static Dictionary<int, List<MBObjectDisplayLevel>> _mDisplayLevels = new Dictionary<int, List<MBObjectDisplayLevel>>();

	/// <summary>
	/// level must not change after Awake, because OnDestroy removes the component from the list of
	/// its current level.
	/// </summary>
	void Awake()
	{
		level = Mathf.Clamp(level, 0, 3);
		List<MBObjectDisplayLevel> mdls;
		_mDisplayLevels.TryGetValue(level, out mdls);
		if (null == mdls)
		{
			mdls = new List<MBObjectDisplayLevel>();
			_mDisplayLevels.Add(level, mdls);
		}
		mdls.Add(this);
	}

	/// <summary>
	/// Shows levels 0 through level and hides those above it; for example, EnableAll(1) enables
	/// levels 1 and 0 and disables 3 and 2.
	/// </summary>
	public static void EnableAll(int level)
	{
		for (int i = level; i >= 0; i--)
		{
			_Enable(i);
		}
		for (int i = 3; i > level; i--)
		{
			_Disable(i);
		}
	}

	/// <summary>
	/// Hides the given level and every level above it, up to 3.
	/// </summary>
	public static void DisableAll(int level)
	{
		for (int i = level; i < 4; i++)
		{
			_Disable(i);
		}
	}

	static void _Enable(int level)
	{
		List<MBObjectDisplayLevel> mdls;
		_mDisplayLevels.TryGetValue(level, out mdls);
		if (null == mdls)
			return;
		foreach (var mdl in mdls)
		{
			if (null != mdl && !mdl.gameObject.GetActive())
				mdl.gameObject.SetActiveDeeply(true);
		}
	}

	static void _Disable(int level)
	{
		List<MBObjectDisplayLevel> mdls;
		_mDisplayLevels.TryGetValue(level, out mdls);
		if (null == mdls)
			return;
		foreach (var mdl in mdls)
		{
			if (null != mdl && mdl.gameObject.GetActive())
				mdl.gameObject.SetActiveDeeply(false);
		}
	}

	void OnDestroy()
	{
		List<MBObjectDisplayLevel> mdls;
		_mDisplayLevels.TryGetValue(level, out mdls);
		if (null == mdls)
			return;
		mdls.Remove(this);
	}
}
