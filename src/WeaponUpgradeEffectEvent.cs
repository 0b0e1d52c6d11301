/*
 * Relays PlayEnd to CWeaponTiming's weapon upgrade effect end handler.
 */
using UnityEngine;

public class WeaponUpgradeEffectEvent : MonoBehaviour 
{

    public void PlayEnd()
    {
        CWeaponTiming.Inst().PlayWeaponUpgradeEffectEnd();
    }

}
