/*
 * Adds a UIBabySkillRoot component to its own GameObject during Awake, before any Start runs.
 */
using UnityEngine;

public class UIBabySkillStartScript : MonoBehaviour
{
    void Awake()
    {
        gameObject.AddComponent<UIBabySkillRoot>();
    }   
}
