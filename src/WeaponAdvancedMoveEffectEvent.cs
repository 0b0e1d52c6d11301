/*
 * Relays PlayEnd to CWeaponAdvanced's icon move effect end handler.
 */
using UnityEngine;

public class WeaponAdvancedMoveEffectEvent : MonoBehaviour 
{
    public void PlayEnd()
    {
        CWeaponAdvanced.Inst().PlayWeaponAdvancedIconMoveEffectEnd();
    }

}
