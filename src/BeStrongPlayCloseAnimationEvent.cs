/*
 * Relays close-animation and start-animation end callbacks to the CBeStrong singleton.
 */
using UnityEngine;

public class BeStrongPlayCloseAnimationEvent : MonoBehaviour {

    public void PlayEnd()
    {
        CBeStrong.Inst().PlayCloseAnimationEnd();
    }

    public void StartEnd()
    {
        CBeStrong.Inst().PlayStartEnd();
    }
}
