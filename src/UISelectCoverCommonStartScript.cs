/*
 * Adds a UICoveredSelectRoot component to this GameObject when Unity calls Awake.
 */
using UnityEngine;


public class UISelectCoverCommonStartScript : MonoBehaviour
{
	private void Awake()
	{
		base.gameObject.AddComponent<UICoveredSelectRoot>();
	}
}
