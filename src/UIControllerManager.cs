/*
 * All methods work on one static dictionary. ClearUIController is the only method that asks
 * controllers to Unsubscribe.
 */
using System.Collections.Generic;
using UnityEngine;

using ListItems;

/// <summary>
/// Name-keyed registry holding at most one controller per key. It stores whatever controller.Name
/// returns.
/// </summary>
public static class UIControllerManager
{
	private static Dictionary<string, ControllerBase> _controllerMap = new Dictionary<string, ControllerBase>();
	/// <summary>
	/// Refuses null and any name already present, returning false; an existing entry is never
	/// replaced.
	/// </summary>
	public static bool AddUIController(ControllerBase controller)
	{
		if (controller != null&&! ContainsUIController(controller.Name))
		{
            _controllerMap.Add(controller.Name, controller);
			return true;
		}
		return false;
	}

	public static ControllerBase GetUIController(string name)
	{
		ControllerBase controller = null;
		if (_controllerMap.TryGetValue(name, out controller))
		{
			return controller;
		}
		return null;
	}

    /// <summary>
    /// The as cast makes a controller of another type look absent by returning null.
    /// </summary>
    public static T GetUIController<T>(string name) where T : ControllerBase
	{
		var ret = GetUIController(name);
		if (ret!=null)
		{
			return ret as T;
		}
		return null;
	}

	public static bool ContainsUIController(string name)
	{
		return _controllerMap.ContainsKey(name);
	}
	
	public static bool RemoveUIController(string name)
	{
		if(_controllerMap.ContainsKey(name))
		{
			_controllerMap.Remove(name);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Removes whatever is stored under controller.Name, even if it is a different instance.
	/// </summary>
	public static bool RemoveUIController(ControllerBase controller)
	{
		if(controller!=null && _controllerMap.ContainsKey(controller.Name))
		{
			_controllerMap.Remove(controller.Name);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Unsubscribe runs inside the enumeration, so it must not add or remove controllers here, or
	/// the enumeration throws.
	/// </summary>
	public static void ClearUIController()
	{
		foreach (var info in _controllerMap)
		{
                info.Value.Unsubscribe();
		}
		_controllerMap.Clear();
	}
}
