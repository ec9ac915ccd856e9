using UnityEngine;

public class MBTintNote : MonoBehaviour
{
}
