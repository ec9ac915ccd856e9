using UnityEngine;
using DanceGame;
using ActivityControllers;

class MBBabyInfoParamBabyAllInfoPanel : MonoBehaviour
{
    void OnEnable()
    {
        // Copies the id from CoupleManager into BabyManager each time this panel becomes enabled.
        BabyManager.e().anb = CoupleManager.GetInstance().CurrentCouple.meInfo.id;
    }
}
