/*
 * Adds an MBRootLogin component to its own GameObject when Unity calls Awake.
 */
using UnityEngine;

public class UIloginStartScript : MonoBehaviour
{
	private void Awake()
	{
		base.gameObject.AddComponent<MBRootLogin>();
	}
}
