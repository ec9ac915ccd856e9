/*
 * Each enable schedules removal after tp_DestroyTime seconds, through DestroyByPool when
 * IsPoolDispose is set and through Destroy otherwise.
 */
using UnityEngine;

[AddComponentMenu("SelneNo/Object Destroyer")]
public class tp_ObjDestroyer : MonoBehaviour {

	public float tp_DestroyTime = 5f;
	public bool IsPoolDispose;
	
	private GameObject _gameObject;
	
	void Awake()
	{
		// Cached so the delayed Invoke callbacks use this reference.
		_gameObject = this.gameObject;
	}
	
	void OnEnable()
	{
		if(IsPoolDispose)
		{
			Invoke("_PoolDispose",tp_DestroyTime);
		}
		else
		{
			Invoke("_Dispose",tp_DestroyTime);
		}
	}

	void _PoolDispose()
	{
		_gameObject.DestroyByPool();
	}
	
	void _Dispose()
	{
		Destroy(_gameObject);
	}
}
