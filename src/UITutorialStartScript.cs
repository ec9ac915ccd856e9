/*
 * When Unity calls Awake, adds a UITutorialRoot component to this same GameObject.
 */
using UnityEngine;

public class UITutorialStartScript : MonoBehaviour
{
    void Awake()
    {
        
        gameObject.AddComponent<UITutorialRoot>();
    }

}
