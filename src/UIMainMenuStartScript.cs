/// <summary>
/// Attaches a UIMainMenuRoot component to its own GameObject on wake.
/// </summary>
public class UIMainMenuStartScript : UnityEngine.MonoBehaviour
{
	public UIMainMenuStartScript() {}
	/// <summary>
	/// Unity calls Awake before any Start method runs.
	/// </summary>
	private void Awake()
	{
		UnityEngine.GameObject owner = this.gameObject;
		owner.AddComponent<UIMainMenuRoot>();
	}
}
