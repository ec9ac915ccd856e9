using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of one prefab kept for reuse: a copy handed back (DestroyByPool) is hidden and handed
/// out again by the next Create instead of making a new one. One pool a prefab.
/// </summary>
public class EffectPool
{
	/// <summary>
	/// Hidden copies kept at most; CreateAMax makes that many ahead of use.
	/// </summary>
	public const int Max = 4;

	static readonly Dictionary<GameObject, EffectPool> _pools = new Dictionary<GameObject, EffectPool>();
	static readonly Dictionary<GameObject, EffectPool> _owners = new Dictionary<GameObject, EffectPool>();

	readonly GameObject _prefab;
	readonly List<GameObject> _free = new List<GameObject>();
	readonly List<GameObject> _all = new List<GameObject>();

	EffectPool(GameObject prefab)
	{
		_prefab = prefab;
	}

	/// <summary>
	/// The pool of prefab, made on first use; null for a null prefab.
	/// </summary>
	public static EffectPool Create(GameObject prefab)
	{
		if (null == prefab)
			return null;
		EffectPool pool;
		if (!_pools.TryGetValue(prefab, out pool))
		{
			pool = new EffectPool(prefab);
			_pools[prefab] = pool;
		}
		return pool;
	}

	/// <summary>
	/// The pool a copy came from, or null for an object no pool made.
	/// </summary>
	public static EffectPool Owner(GameObject go)
	{
		EffectPool pool;
		return null != go && _owners.TryGetValue(go, out pool) ? pool : null;
	}

	/// <summary>
	/// A shown copy, reused or new; onCreate (may be null) gets it once it is active.
	/// </summary>
	public GameObject Create(Action<GameObject> onCreate)
	{
		GameObject go = null;
		while (null == go && _free.Count > 0)
		{
			go = _free[_free.Count - 1];
			_free.RemoveAt(_free.Count - 1);
		}
		if (null == go)
			go = _New();
		ExtendedGameObject.SetActiveDeeply(go, true);
		if (null != onCreate)
			onCreate(go);
		return go;
	}

	public GameObject Pop(Action<GameObject> onCreate)
	{
		return Create(onCreate);
	}

	public GameObject CreateOne(Vector3 position, Action<GameObject> onCreate)
	{
		GameObject go = Create(onCreate);
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// Makes hidden copies until Max are kept.
	/// </summary>
	public void CreateAMax()
	{
		while (_free.Count < Max)
		{
			GameObject go = _New();
			go.SetActive(false);
			_free.Add(go);
		}
	}

	/// <summary>
	/// Hides go and keeps it for the next Create; beyond Max kept copies it is destroyed.
	/// </summary>
	public void Recycle(GameObject go)
	{
		if (null == go)
			return;
		if (_free.Count >= Max)
		{
			_Forget(go);
			UnityEngine.Object.Destroy(go);
			return;
		}
		go.SetActive(false);
		if (!_free.Contains(go))
			_free.Add(go);
	}

	/// <summary>
	/// Destroys every copy the pool made and forgets the prefab's pool.
	/// </summary>
	public void Free()
	{
		foreach (GameObject go in _all)
		{
			_owners.Remove(go);
			if (null != go)
				UnityEngine.Object.Destroy(go);
		}
		_all.Clear();
		_free.Clear();
		EffectPool registered;
		if (_pools.TryGetValue(_prefab, out registered) && registered == this)
			_pools.Remove(_prefab);
	}

	GameObject _New()
	{
		GameObject go = UnityEngine.Object.Instantiate(_prefab);
		_all.Add(go);
		_owners[go] = this;
		return go;
	}

	void _Forget(GameObject go)
	{
		_all.Remove(go);
		_owners.Remove(go);
	}
}
