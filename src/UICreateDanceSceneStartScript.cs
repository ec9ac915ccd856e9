using UnityEngine;

public class UICreateDanceSceneStartScript : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        // Done in Awake so the root is attached before any Start call runs.
        gameObject.AddComponent<UICreateDanceSceneRoot>();
    }
}
