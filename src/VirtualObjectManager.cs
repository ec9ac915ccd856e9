/*
 * Keeps a set of entities keyed by their id, with the subclass deciding through ObjectIsValid
 * which entities may be stored. Add and the entity overload of ContainsObject check validity first
 * and then look up by GetId through SearchObject. Enumerating the manager yields the stored
 * entities.
 */
using System.Collections;
using System.Collections.Generic;
using App.Layout;
using Gameplay;

internal abstract class VirtualObjectManager : IEnumerable<EntityBase>
{
	/// <summary>
	/// Keyed by the id GetId returned when the entity was added.
	/// </summary>
	private Dictionary<long, EntityBase> _mObjects = new Dictionary<long, EntityBase>();

	protected abstract bool ObjectIsValid(EntityBase obj);

	protected VirtualObjectManager()
	{
	}

	IEnumerator<EntityBase> IEnumerable<EntityBase>.GetEnumerator()
	{
		return _mObjects.Values.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return _mObjects.Values.GetEnumerator();
	}

	public bool ContainsObject(EntityBase obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (!ObjectIsValid(obj))
		{
			return false;
		}
		return ContainsObject(obj.GetId());
	}

	public bool ContainsObject(long id)
	{
		EntityBase entity = SearchObject(id);
		return entity != null;
	}

	public EntityBase SearchObject(long id)
	{
		// Ids rejected by FloatUtil.IsZero are never looked up, so such an id always reads as absent.
		if (FloatUtil.IsZero(id))
		{
			return null;
		}
		if (!_mObjects.ContainsKey(id))
		{
			return null;
		}
		return _mObjects[id];
	}

	public bool Add(EntityBase obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (!ObjectIsValid(obj))
		{
			return false;
		}
		// An id that is already present returns true and keeps the stored entity, even when obj is
		// a different instance.
		if (ContainsObject(obj))
		{
			return true;
		}
		_mObjects.Add(obj.GetId(), obj);
		return true;
	}

	public bool Remove(long id)
	{
		// Removes by id with no validity or zero check, and returns false if there is no entry.
		return _mObjects.Remove(id);
	}

	public bool Remove(EntityBase obj)
	{
		if (!ObjectIsValid(obj))
		{
			return false;
		}
		if (obj == null)
		{
			return false;
		}
		return Remove(obj.GetId());
	}

	public int Count => _mObjects.Count;

	/// <summary>
	/// Returns the internal dictionary itself, so changes made through it skip Add's checks.
	/// </summary>
	public Dictionary<long, EntityBase> Objects => _mObjects;
}
