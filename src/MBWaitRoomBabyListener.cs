/*
 * When the left mouse button is released over this baby, links it to the local player. The check
 * is a raycast from the waiting-room camera that hits only the "Player" layer.
 */
using UnityEngine;
using Gameplay;

class MBWaitRoomBabyListener : MonoBehaviour
{
    public BabyController baby;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0) && _RaycastBaby())
        {
            LocalPlayer.GetInstance().RigLink(baby);
        }
    }
    bool _RaycastBaby()
    {
        if (null == MBCameraWaiting.Instance || baby == null) return false;

        Ray ray = MBCameraWaiting.Instance.camera.ScreenPointToRay(Input.mousePosition);
        int mask = 1 << LayerMask.NameToLayer("Player");
        // The ray length is the camera's far clip distance minus its near clip distance.
        float length = MBCameraWaiting.Instance.camera.farClipPlane - MBCameraWaiting.Instance.camera.nearClipPlane;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, length, mask))
        {
            // The hit must be this baby's own object, not another object on the Player layer.
            if (hit.transform.gameObject == baby.GetGameObject())
            {
                return true;
            }
        }
        return false;
    }
}
