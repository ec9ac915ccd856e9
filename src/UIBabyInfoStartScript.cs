using UnityEngine;

public class UIBabyInfoStartScript : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {

        // Added in Awake so the root exists before any Start runs.
        this.gameObject.AddComponent<UIBabyInfoRoot>();
    }
}
