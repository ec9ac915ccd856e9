/*
 * Adds a UITopicLotteryRoot component to this game object during Awake, before Start runs.
 */
using UnityEngine;

public class UITopicLotteryStartScript : MonoBehaviour {
	private void Awake(){
		base.gameObject.AddComponent<UITopicLotteryRoot>();
	}
}
