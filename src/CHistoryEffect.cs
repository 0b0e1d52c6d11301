/*
 * Relays OpenEffectEnd to the same-named CHistoryBookContent method.
 */
using UnityEngine;


public class CHistoryEffect : MonoBehaviour 
{
    public void OpenEffectEnd()
    {
        CHistoryBookContent.Inst().OpenEffectEnd();
    }

}
