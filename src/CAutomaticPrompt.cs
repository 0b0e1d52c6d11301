/*
 * Shows a prompt window while the player is in an automatic mode, with a cancel button that stops
 * that mode on the player unit. The current mode is kept in showType, which ShowMove sets and
 * Clear resets, so the cancel button acts on whichever mode opened the window.
 */
using UnityEngine;
using UnityEngine.UI;



public class CAutomaticPrompt : CUIObject
{
    /// <summary>
    /// Mode the window was opened for. With none, the cancel button only plays its sound.
    /// </summary>
    private enum ShowType
    {
        none = 0,
        fight,
        move,
    }  

    private GameObject image_move;
    private Button cancel;
    private ShowType showType = ShowType.none;
    private CAutomaticPrompt()
    {
        m_sObjectName = "automaticprompt";
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
    }
    private static CAutomaticPrompt self = null;
    public static CAutomaticPrompt Inst()
    {
        if (self == null)
            self = new CAutomaticPrompt();
        return self;
    }

    protected override bool IniElement()
    {
        image_move = CUiApi.FindGameObject("AutomaticPromptGroup/Move", windowObject.transform);

        cancel = CUiApi.FindButton("AutomaticPromptGroup/AutomaticPrompt_cancel", windowObject.transform);
        image_move.gameObject.SetActive(false);

        cancel.onClick.AddListener(() => {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            // Each branch checks that a player unit exists before telling it to stop the matching
            // automatic mode.
            if (showType == ShowType.fight)
            {
                if (CUnitManager.Inst()._MyPlayer != null)
                {
                    CUnitManager.Inst()._MyPlayer.Control_CancelGuaJi();
                }
            }
            else if (showType == ShowType.move)
            {
                if (CUnitManager.Inst()._MyPlayer != null)
                {
                    CUnitManager.Inst()._MyPlayer.Control_autoMoveClose();
                }
            }
        
        });


        return true;
    }

    public void ShowMove()
    {
        // If the window is already in move mode, Show is skipped entirely.
        if (showType == ShowType.move)
        {   //将show步骤省略可以减少切换显示的消耗
            return;
        }
        this.Show();
        image_move.gameObject.SetActive(true);
        showType = ShowType.move;
    }

    public override void Clear()
    {
        base.Clear();
        showType = ShowType.none;
    }

    public override void Close()
    {
        // Clear runs before the base close so showType returns to none. The next ShowMove then
        // passes its early-return check and shows the window again.
        Clear();
        base.Close();
    }
}
