using UnityEngine;

/// <summary>
/// Marks an object whose subtree a dialog leaves out when it orders its depth.
/// </summary>
public class NoEffectOnZOrder : MonoBehaviour
{
}
