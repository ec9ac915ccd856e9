/*
 * Counts tp_DestroyTime down each frame and destroys this game object once it reaches zero, only
 * once.
 */
using UnityEngine;

public class tp_GameObjectDestroyer : MonoBehaviour {

	public float tp_DestroyTime = 5f;

	bool destroyfoo = true;

	

	void Update () {
	

		bool foo = true;

		if (tp_DestroyTime >= 0) {
			tp_DestroyTime -= Time.deltaTime;
		}

		if (tp_DestroyTime <= 0 & destroyfoo == foo) {
			Destroy (this.gameObject);
			destroyfoo = false;
		}

	}
}
