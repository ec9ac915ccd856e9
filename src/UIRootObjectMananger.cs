/*
 * Static two-way registry between UI level names and their root GameObjects. Name lookups are
 * case-insensitive because keys are lowercased, while the reverse map keeps the name exactly as it
 * was added.
 */
using UnityEngine;
using System.Collections.Generic;

internal class UIRootObjectMananger
{
    private static Dictionary<string, GameObject> _mRootObjects = new Dictionary<string, GameObject>();
    private static Dictionary<GameObject, string> _mRootObjectsName = new Dictionary<GameObject, string>();

    /// <summary>
    /// The forward entry is stored under the lowercased name, and the reverse entry maps the object
    /// to the original-case name.
    /// </summary>
    public static void Add(string levelName, GameObject go)
    {
        string text = levelName;
        levelName = levelName.ToLower();
        _mRootObjects[levelName] = go;
        _mRootObjectsName[go] = text;
    }

    public static void Remove(string levelName)
    {
        levelName = levelName.ToLower();
        if (_mRootObjects.ContainsKey(levelName))
        {
            _mRootObjectsName.Remove(_mRootObjects[levelName]);
            _mRootObjects.Remove(levelName);
        }
    }

    public static GameObject GetRoot(string levelName)
    {
        levelName = levelName.ToLower();
        if (!_mRootObjects.ContainsKey(levelName))
        {
            return null;
        }
        return _mRootObjects[levelName];
    }

    /// <summary>
    /// Returns the name as originally added, or an empty string for an unregistered object.
    /// </summary>
    public static string GetLevelName(GameObject root)
    {
        if (!_mRootObjectsName.ContainsKey(root))
        {
            return string.Empty;
        }
        return _mRootObjectsName[root];
    }

    /// <summary>
    /// The null check uses Unity's overloaded comparison, so an entry whose object has been
    /// destroyed reports false.
    /// </summary>
    public static bool ContainsKey(string levelName)
    {
        levelName = levelName.ToLower();
        if (!_mRootObjects.ContainsKey(levelName))
        {
            return false;
        }
        return null != _mRootObjects[levelName];
    }
}
