/*
 * Keeps this GameObject alive across scene loads, registers it with CUIManager, and turns off
 * forceModuleActive on any attached StandaloneInputModule.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CEventSystem : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);

        CUIManager.Inst().IniEventSystem(gameObject);

        StandaloneInputModule sim = gameObject.GetComponent<StandaloneInputModule>();

        if (null != sim)
        {
            sim.forceModuleActive = false;  
        }
    }
}
