/*
 * Sends CProcessingMachine's resolve request once SendMsg has run _sendMsgCount times since the
 * last disable.
 */
using UnityEngine;

public class ResolveEffectSendMsg : MonoBehaviour 
{
    int _count;
    private void OnDisable()
    {
        _count = 0;
    }

    public int _sendMsgCount = 1;
    public void SendMsg()
    {
        _count++;
        if (_count >= _sendMsgCount)
        {
            CProcessingMachine.Inst().Resolve_SendMsg();
        }
    }
}
