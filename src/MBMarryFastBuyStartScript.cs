/*
 * Adds an MBRootMarryFastBuy component to this GameObject when Unity calls Awake.
 */
using UnityEngine;

public class MBMarryFastBuyStartScript : MonoBehaviour
{
	private void Awake()
	{
		base.gameObject.AddComponent<MBRootMarryFastBuy>();
	}
}
