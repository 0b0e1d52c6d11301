/*
 * Relays the parameterless CloseSelf call to CFadeTips' Close.
 */
using UnityEngine;

//提示文字的动画上升后触发animator的onhide事件关闭自身
public class CFadeTipsAnimationEvent : MonoBehaviour
{
    public void CloseSelf()
    {
        CFadeTips.Inst().Close();
    }
}
