using UnityEngine;

public class MBLongNote : MonoBehaviour
{
}
