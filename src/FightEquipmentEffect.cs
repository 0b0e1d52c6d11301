/*
 * Relays two calls to CFightEquipment; FinishExpEffect refreshes the core UI, then deactivates
 * this object.
 */
using UnityEngine;

public class FightEquipmentEffect : MonoBehaviour 
{
    public void ShowEquipment()
    {
        CFightEquipment.Inst().ShowEquipment();
    }

    public void FinishExpEffect()
    {
        CFightEquipment.Inst().UpdateCoreUIInfo();
        gameObject.SetActive(false);
    }
}
