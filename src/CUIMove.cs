/*
 * Slides a panel in or out over a set distance: Show or Close arms a move, OnUIMoveUpdate advances
 * it each frame, and CountMovePos offsets a resting coordinate by the progress.
 */
using UnityEngine;

public class CUIMove : CUIBase
{
    public enum EUIMOVE_DIR : int
    {
        UIMOVE_FORWARD = 0,
        UIMOVE_REVERSE,
    }

    public bool _bLock = false;

    protected CUIMove _btClickUi = null;
    protected string _szClickName = string.Empty;
    EUIMOVE_DIR _theMoveDir = EUIMOVE_DIR.UIMOVE_FORWARD;
    float _moveTotalLength;
    float _moveCount;
    bool _bMoveShow;
    bool _bMoveDone;
    int _moveTotalTime;

    public CUIMove()
    {
        Reset();
    }

    public virtual void Reset()
    {
        _moveCount = 0;
        _bMoveShow = false;
        _bMoveDone = true;
        m_enable = false;
        ClearClickUI();
    }

    public override void Show()
    {
        if (_bLock)
            return;

        if (IsMoveDone() == false)
            return;
        
        if (m_enable == true)
            return;

        // Starting at 1 rather than 0 matters, because OnUIMoveUpdate treats a count of 0 as idle.
        _moveCount = 1;
        m_enable = true;

        _bMoveShow = true;
        _bMoveDone = false;
    }

    public override void Close()
    {
        if (_bLock)
            return;

        if (m_enable == false)
            return;

        // m_enable stays true until the slide-out finishes, and a Close during a running Show
        // restarts the count from 1.
        _moveCount = 1;
        _bMoveShow = false;
        _bMoveDone = false;
    }

    protected virtual void OnMoveDone(bool bShow)
    {
        m_enable = bShow;

        if(bShow == false)
        {
            if (_btClickUi != null)
            {
                // The lock is lifted first because Show returns early while locked.
                _btClickUi._bLock = false;
                _btClickUi.Show();

                _btClickUi = null;
            }
        }
    }

    public bool IsMoveDone()
    {
        return _bMoveDone;
    }

    public void InitUiMove(EUIMOVE_DIR dir, float length, int time = 768)
    {
        _theMoveDir = dir;
        _moveTotalLength = length;
        _moveTotalTime = time;
    }

    public EUIMOVE_DIR GetUIMoveDir()
    {
        return _theMoveDir;
    }

    public bool OnUIMoveUpdate()
    {
        if (_moveCount > 0)
        {
            // The counter covers _moveTotalLength in _moveTotalTime milliseconds; with length 768
            // and the default time of 768, that is 1000 units per second, about 16 per frame at 60
            // fps.
            _moveCount += (_moveTotalLength / (float)_moveTotalTime) * 1000 * Time.deltaTime;

            if (_moveCount >= _moveTotalLength)
            {
                // _bMoveDone is set before OnMoveDone, so a Show issued from there passes its
                // IsMoveDone check.
                _moveCount = 0;
                _bMoveDone = true;

                OnMoveDone(_bMoveShow);
            }

            return true;
        }

        return false;
    }

    public float CountMovePos(float pos)
    {
        if (_bMoveDone == false)
        {
            if (_theMoveDir == EUIMOVE_DIR.UIMOVE_FORWARD)
            {
                // Showing starts almost a full length behind pos and closes in on it, while
                // closing moves away from pos by the count; the reverse direction mirrors this
                // with addition.
                if (_bMoveShow)
                    return pos - (_moveTotalLength - _moveCount);
                else
                    return pos - _moveCount;
            }
            else if (_theMoveDir == EUIMOVE_DIR.UIMOVE_REVERSE)
            {
                if (_bMoveShow)
                    return pos + (_moveTotalLength - _moveCount);
                else
                    return pos + _moveCount;
            }
        }

        return pos;
    }

    public void ClearClickUI()
    {
        _btClickUi = null;
        _szClickName = string.Empty;
    }

    public void SetClickUi(CUIMove uiMove)
    {
        _btClickUi = uiMove;
    }

    public virtual void Refresh()
    {
        // Close slides the panel out, and OnMoveDone then calls Show on this same panel.
        _btClickUi = this;
        Close();
    }
}
