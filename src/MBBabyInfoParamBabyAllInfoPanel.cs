/*
 * On every enable, sets the baby manager's viewed role to the current couple's own role id.
 */
using UnityEngine;
using DanceGame;
using ActivityControllers;

class MBBabyInfoParamBabyAllInfoPanel : MonoBehaviour
{
    void OnEnable()
    {
        BabyManager.GetInstance().ViewedRoleId = CoupleManager.GetInstance().CurrentCouple.meInfo.id;
    }
}
