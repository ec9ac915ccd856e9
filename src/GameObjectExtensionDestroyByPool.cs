using UnityEngine;

public static class GameObjectExtensionDestroyByPool
{
	/// <summary>
	/// Hands a pooled copy back to its EffectPool; any other object is destroyed.
	/// </summary>
	public static void DestroyByPool(this GameObject go)
	{
		if (null == go)
			return;
		EffectPool pool = EffectPool.Owner(go);
		if (null != pool)
			pool.Recycle(go);
		else
			Object.Destroy(go);
	}
}
