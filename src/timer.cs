/*
 * Millisecond timing helpers. CDelta_OutOnce adds up deltas the caller supplies until they reach a
 * threshold, while the CTimer classes read a Stopwatch started by StartTimer. CTimer_OutOnce only
 * compares elapsed time against a limit, and CTimer_timeOut restarts itself on each timeout and
 * carries the overshoot into the next period.
 */
using System.Diagnostics;

/// <summary>
/// 间隔事件判定，当没有达到时间的时候，返回false
/// </summary>
public class CDelta_OutOnce
{
    private long m_count;
    private long m_outTime;

    public virtual void StartDelta(long outTime)
    {
        m_count = 0;
        m_outTime = outTime;
    }
    public virtual bool DeltaOut(long timeDelta)
    {
        // Overshoot is discarded: with outTime 100, deltas of 60 and then 60 return false, then
        // true, and the count restarts at 0 rather than 20.
        m_count += timeDelta;
        if (m_count < m_outTime)
            return false;
        m_count = 0;
        return true;
    }

    long GetOutTime()
    {
        return m_outTime;
    }
    long GetTheCount()
    {
        return m_count;
    }
    long GetTheLess()
    {
        long theLess = m_outTime - m_count;
        return theLess < 0 ? 0 : theLess;
    }
};

public class CTimer
{

    public const long TIME_SEC = 1000;
    public const long TIME_MIAO = 1024;

    protected Stopwatch _watch;
    public CTimer()
    {
        _watch = new Stopwatch();
    }
    public virtual void StartTimer()
    {
        _watch.Reset();
        _watch.Start();
    }
    public virtual void StopTimer()
    {
        _watch.Stop();
    }

    public long GetTime_ms()
    {
        return _watch.ElapsedMilliseconds;
    }
};

public class CTimer_Delta : CTimer
{
    public CTimer_Delta()
    {
    }
    /// <summary>
    /// 获取游戏内经历的时间
    /// </summary>
    /// <returns></returns>
    public long GetTimeDelta()
    {
        return GetTime_ms();
    }
};
public class CTimer_OutOnce : CTimer_Delta
{
    public CTimer_OutOnce()
    {
    }
    /// <summary>
    /// 判断是否已经超时
    /// </summary>
    /// <param name="outTime"></param>
    /// <returns></returns>
    public bool TimeOut(long outTime)
    {
        // Does not restart the stopwatch, so once elapsed time reaches outTime every later call
        // returns true until StartTimer is called again.
        if (GetTime_ms() < outTime)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 获取距离超时的剩余时间
    /// </summary>
    /// <param name="outTime"></param>
    /// <returns></returns>
    public long GetTheLess(long outTime)
    {
        long ms = GetTime_ms();
        long theLess = ms < outTime ? outTime - ms : 0;
        return theLess < 0 ? 0 : theLess;
    }
};

/// <summary>
/// 如果超时，就会继续计时，但是搜集超时时间差。
///		适合与做循环计时器，比如寿命消耗影响
/// </summary>
public class CTimer_timeOut : CTimer
{
    long m_last;
    long m_now;
    long m_repair;

    public CTimer_timeOut()
    {

    }
    public override void StartTimer()
    {
        base.StartTimer();
        m_last = 0;
        // A plain restart drops any carried overshoot.
        m_repair = 0;
    }
    public virtual void StartTimer(long beginTime)
    {
        base.StartTimer();
        m_last = GetTime_ms();
        m_repair = beginTime;
    }
    public bool TimeOut(long outTime)
    {
        m_now = GetTime_ms();
        if (m_now - m_last + m_repair < outTime)
        {
            return false;
        }
        // Restarts with the overshoot as m_repair, so periods do not drift. Example: outTime 1000
        // checked at 1250 restarts with 250, and the next true comes when the stopwatch reaches
        // 750.
        StartTimer(m_now - m_last + m_repair - outTime);
        return true;
    }
};
