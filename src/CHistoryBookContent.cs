/*
 * Shows one sub-record's title and text in its own window with an open animation. UpdateFace fills
 * and opens it. Close clears the text and sets the animator's IsOpen flag back to false. The
 * return button reopens the history book unless m_bIsBag is set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CHistoryBookContent : CUIObject
{
    public Text wordContent;
    public Text wordTitle;
    public Button wordCloseBtn;
    public Button wordReturnBtn;
    public Scrollbar scrollbar;

    public Animator animator;

    /// <summary>
    /// When true, the return button only closes this window and does not reopen the history book.
    /// </summary>
    public bool m_bIsBag;

    private CHistoryBookContent()
    {
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
        m_sObjectName = "historybook_content";
    }

    private static CHistoryBookContent self = null;
    public static CHistoryBookContent Inst()
    {
        if (self == null)
            self = new CHistoryBookContent();

        return self;
    }

    protected override bool IniElement()
    {
        base.IniElement();
        wordContent = CUiApi.FindText("Word/layout/Content", windowObject.transform);
        wordTitle = CUiApi.FindText("Title", windowObject.transform);
        wordReturnBtn = CUiApi.FindButton("return", windowObject.transform);
        wordCloseBtn = CUiApi.FindButton("close", windowObject.transform);
        scrollbar = CUiApi.FindScrollbar("Scrollbar", windowObject.transform);
        animator = CUiApi.GetAnimatorFromGameObject(windowObject);

        wordCloseBtn.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
        });

        wordReturnBtn.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
            if (!m_bIsBag)
                CHistoryBook.Inst().Show();
        });

        return true;
    }

    /// <summary>
    /// Clear runs before base.Close because Clear returns early once the window is no longer
    /// visible.
    /// </summary>
    public override void Close()
    {
        Clear();
        base.Close();
    }

    public override void Clear()
    {
        if( !IsVisible() )
            return;
        base.Clear();
        wordContent.text = string.Empty;
        wordTitle.text = string.Empty;

        animator.SetBool("IsOpen", false);
    }

    /// <summary>
    /// A null sub-record is ignored. Show runs before the animator and text fields are used.
    /// </summary>
    public void UpdateFace( ShijiSub obj )
    {
        if( obj == null )
            return;
        Show();
        PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
        animator.SetBool("IsOpen", true);

        wordTitle.text = obj.m_sName;
        wordContent.text = obj.m_sContent;
    }

    /// <summary>
    /// 动画结束的时候执行
    /// </summary>
    public void OpenEffectEnd()
    {
        if( !IsVisible() )
            return;
        scrollbar.value = 1;
    }
}
