/*
 * Attaches a UIScoreListStarArenaRoot component to this GameObject in Awake, which Unity runs
 * before Start.
 */
using UnityEngine;


public class UIStarArenaScoreStartScript : MonoBehaviour {

    void Awake() {
        gameObject.AddComponent<UIScoreListStarArenaRoot>();

    }



}
