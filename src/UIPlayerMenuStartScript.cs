/*
 * Adds a UIPlayerMenuRoot component to this GameObject during Awake.
 */
using UnityEngine;

public class UIPlayerMenuStartScript : MonoBehaviour
{
	public UIPlayerMenuStartScript()
	{
	}

	private void Awake()
	{
        this.gameObject.AddComponent<UIPlayerMenuRoot>();
	}
}
