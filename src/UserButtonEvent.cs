/*
 * Shows or hides CUserButton's bottom buttons around the main button animation, and reports the
 * middle animation's end to CNewGuide.
 */
using UnityEngine;

public class UserButtonEvent : MonoBehaviour 
{

    public void MainButtonOpenFinish()
    {
        CUserButton.Inst().SetBottomButtonVisible(true);
    }

    public void MainButtonCloseStart()
    {
        CUserButton.Inst().SetBottomButtonVisible(false);
    }

    public void MiddleButtonOpenFinish()
    {
        //引导完成动画 打开
        CNewGuide.Inst().ActionFinish();
    }

}
