/*
 * When this object wakes, attaches a UIScoreListCareerMultiRoot component to its GameObject.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;


public class UILevelScoreMultiStartScript : MonoBehaviour
{
    void Awake()
    {
        this.gameObject.AddComponent<UIScoreListCareerMultiRoot>();
    }
}
