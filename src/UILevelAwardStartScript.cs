/*
 * When this object wakes, attaches a UIScoreListStageAwardRoot component to its GameObject.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

public class UILevelAwardStartScript : MonoBehaviour
{
    void Awake()
    {
        this.gameObject.AddComponent<UIScoreListStageAwardRoot>();
    }
}
