using UnityEngine;

/// <summary>
/// Marks a child of a list view as a row prefab; the list registers each marked child under its
/// object name and clones it for the rows of that type.
/// </summary>
public class ListItemPrefab : MonoBehaviour
{
}
