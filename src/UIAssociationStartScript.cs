/*
 * On wake, attaches a new UIClubRoot component to this same game object.
 */
using UnityEngine;

public class UIAssociationStartScript : MonoBehaviour {
    private void Awake() {
        this.gameObject.AddComponent<UIClubRoot>();
    }
}
