/*
 * Counts SendMsg calls, and once the count reaches _sendMsgCount it sends the request matching
 * CProcessingMachine's current type. When no type matches, it has CFightEquipment send instead.
 */
using UnityEngine;

public class MakeEffectSendMsg : MonoBehaviour 
{
    public enum UI_EFFECT_Type
    {
        NULL=0,
        UPGRADE = 1,
        RECAST = 2,
        MAKE = 3,
    }

    int _count;
    /// <summary>
    /// Disabling resets the count, so each activation needs _sendMsgCount fresh calls.
    /// </summary>
    private void OnDisable()
    {
        _count = 0;
    }

    public int _sendMsgCount = 1;
    public void SendMsg()
    {
        _count++;
        // With >=, every call after the threshold sends again until the object is disabled; with
        // _sendMsgCount 2, calls 2, 3 and so on each send.
        if (_count >= _sendMsgCount)
        {
            switch (CProcessingMachine.Inst().GetNowType())
            {
                case UI_EFFECT_Type.UPGRADE:
                    CProcessingMachine.Inst().ForGing_UpgrateSendMsg();
                    break;
                case UI_EFFECT_Type.RECAST:
                    CProcessingMachine.Inst().Forging_RecastSendMsg();
                    break;
                case UI_EFFECT_Type.MAKE:
                    CProcessingMachine.Inst().Synthesis_SendMsg();
                    break;
                // NULL and any unlisted value land here; the equipment send happens only while
                // that panel is visible.
                default:
                    {
                        if (CFightEquipment.Inst().IsVisible())
                        {
                            CFightEquipment.Inst().SendGrowDna();
                        }
                    }
                    break;
            }
        }
    }


}
