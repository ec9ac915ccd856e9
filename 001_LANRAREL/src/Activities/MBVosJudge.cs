using UnityEngine;

public class MBVosJudge : MonoBehaviour
{
}
