/*
 * When this object wakes, attaches a UIScoreListCareerSingleRoot component to its GameObject.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;


public class UILevelScoreSingleStartScript : MonoBehaviour
{
    void Awake()
    {
        this.gameObject.AddComponent<UIScoreListCareerSingleRoot>();
    }
}
