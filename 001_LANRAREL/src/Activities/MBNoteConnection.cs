using UnityEngine;

public class MBNoteConnection : MonoBehaviour
{
}
