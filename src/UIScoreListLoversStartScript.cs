/// <summary>
/// Adds a UIScoreListLoversRoot component to this GameObject when Unity calls Awake.
/// </summary>
public class UIScoreListLoversStartScript : UnityEngine.MonoBehaviour {
    public UIScoreListLoversStartScript() : base() {
    }
    private void Awake () {
        base.gameObject.AddComponent<UIScoreListLoversRoot>();
    }
}
