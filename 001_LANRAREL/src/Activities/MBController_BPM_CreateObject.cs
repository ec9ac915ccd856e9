using UnityEngine;

public class MBController_BPM_CreateObject : MonoBehaviour
{
}
