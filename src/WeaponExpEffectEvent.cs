/*
 * Relays PlayEnd to CWeaponTiming's weapon experience effect end handler.
 */
using UnityEngine;

public class WeaponExpEffectEvent : MonoBehaviour 
{
    public void PlayEnd()
    {
        CWeaponTiming.Inst().PlayWeaponExpEffectEnd();
    }
}
