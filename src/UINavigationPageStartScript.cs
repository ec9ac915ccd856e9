using UnityEngine;

/// <summary>
/// StartScript for UINavigationPage
/// 
/// エントリーポイントを明確にする目的で作りました
/// </summary>
public class UINavigationPageStartScript : MonoBehaviour {

  private void Awake() {
    // Adding it in Awake makes the root exist before any Start runs.
    gameObject.AddComponent<UINavigationPageRoot>();
  }
}
