/*
 * Adds a UIBugFeedBackRoot component to its own GameObject during Awake, before any Start runs.
 */
using UnityEngine;

public class UIBugFeedbackStartScript : MonoBehaviour {
    void Awake()
    {
        gameObject.AddComponent<UIBugFeedBackRoot>();
    }
}
