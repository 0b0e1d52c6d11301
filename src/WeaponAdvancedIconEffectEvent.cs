/*
 * Relays PlayEnd to CWeaponAdvanced's icon effect end handler.
 */
using UnityEngine;

public class WeaponAdvancedIconEffectEvent : MonoBehaviour 
{
    public void PlayEnd()
    {
        CWeaponAdvanced.Inst().PlayWeaponAdvancedIconEffectEnd();
    }
}
