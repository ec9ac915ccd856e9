/*
 * Empty MonoBehaviour whose only content is its type name.
 */
using UnityEngine;

public class MBAttachMarker : MonoBehaviour {

}
