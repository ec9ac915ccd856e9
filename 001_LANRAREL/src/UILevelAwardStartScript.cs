using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using com.tencent.pandora;
using UI;
using game;

public class UILevelAwardStartScript : MonoBehaviour
{
    void Awake()
    {
        // The reward controller shares this object's lifetime and is destroyed along with it.
        this.gameObject.AddComponent<UIScoreListStageAwardRoot>();
    }
}
