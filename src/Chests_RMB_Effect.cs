/*
 * Relays ChestsShowEffect to the Chests singleton's EndEffect method.
 */
using UnityEngine;
public class Chests_RMB_Effect : MonoBehaviour
{
    public void ChestsShowEffect()
    {
        Chests.Inst().EndEffect();
    }

}
