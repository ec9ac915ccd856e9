/*
 * When Unity calls Awake, adds a UIUpdateInfoRoot component to this same GameObject.
 */
using UnityEngine;

public class UIUpdateInfoStartScript : MonoBehaviour
{
    void Awake()
    {
        
        gameObject.AddComponent<UIUpdateInfoRoot>();
    }

}
