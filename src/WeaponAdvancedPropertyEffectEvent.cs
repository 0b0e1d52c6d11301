/*
 * Relays PlayEnd to CWeaponAdvanced's property effect end handler.
 */
using UnityEngine;

public class WeaponAdvancedPropertyEffectEvent : MonoBehaviour 
{
    public void PlayEnd()
    {
        CWeaponAdvanced.Inst().PlayWeaponAdvancedPropertyEffectEnd();
    }

}
