using UnityEngine;

/// <summary>
/// PersonalInfo 스타트
/// </summary>
public class UIPersonalInfoStartScript : MonoBehaviour
{
    public UIPersonalInfoStartScript ()
	{
    }

    // 최초가 되는 Awake
    void Awake()
    {
        // Awake runs once per object, so this adds UIPersonalInfoRoot once.
        this.gameObject.AddComponent<UIPersonalInfoRoot>();
    }
}
