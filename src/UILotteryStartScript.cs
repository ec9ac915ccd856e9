/*
 * Adds a UITigerLotteryRoot component to its own GameObject when Unity calls Awake.
 */
using UnityEngine;

public class UILotteryStartScript : MonoBehaviour
{
	private void Awake()
	{
		base.gameObject.AddComponent<UITigerLotteryRoot>();
	}
}
