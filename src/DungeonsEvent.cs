/*
 * Relays a parameterless Close call to the CDungeons singleton.
 */
using UnityEngine;

public class DungeonsEvent : MonoBehaviour
{
    public void Close()
    {
        CDungeons.Inst().Close();
    }
}
