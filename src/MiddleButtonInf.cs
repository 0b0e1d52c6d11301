/*
 * Holds the button, text, animator and type of one middle button. SetType stores the type before
 * handing the whole object to CUserButton.GetMiddleButtonSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiddleButtonInf
{
    private CUserButton.MiddleButtonType type;

    public Button button;

    public Text text;


    public Animator animator;
    



    public MiddleButtonInf()
    {
       
    }


    //设置
    public void SetType(CUserButton.MiddleButtonType _Type)
    {
        type = _Type;

        CUserButton.GetMiddleButtonSprite(this);

    }

    //获取类型
    public CUserButton.MiddleButtonType GetMiddleButtonType()
    {
        return type;
    }

    /// <summary>
    /// For MiddleButton_1 the animator object is always hidden and its Open flag is never set.
    /// </summary>
    public void SetEnbale(bool enable)
    {
        if(type!= CUserButton.MiddleButtonType.MiddleButton_1)
           animator.gameObject.SetActive(enable);
        else
            animator.gameObject.SetActive(false);

    }

    public void SetAnimator(bool enable)
    {
        if(type!= CUserButton.MiddleButtonType.MiddleButton_1)
           animator.SetBool("Open", enable);
    }

}
