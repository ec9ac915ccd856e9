using UnityEngine;

public class MBVosCombo : MonoBehaviour
{
}
