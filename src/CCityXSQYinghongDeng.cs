/*
 * Blinks three groups of lens flares on a 20-second cycle taken from server UTC time rather than
 * frame time. Update acts only when the second within the cycle changes and calls ShowOrClose at
 * fixed seconds for each group. ShowOrClose sets each flare's brightness to 0.3 when shown or 0.1
 * when dimmed.
 */
using UnityEngine;

public class CCityXSQYinghongDeng : MonoBehaviour
{
    public Transform[] light_blue;
    public Transform[] light_red;
    public Transform[] light_yellow;

    private uint _lastTime;


    void Update()
    {
        if (GameGlobal.g_main == null) return;

        // Example: a server time of 1000005 gives 5, and 5 % 5 == 0 dims the yellow group while
        // blue and red keep their state.
        uint nowSec = GameGlobal.g_main.GetServerUTCTime() % 20;

        // _lastTime starts at 0, so if the first frame falls on second 0 nothing runs until the
        // next second.
        if (_lastTime == nowSec) return;
        _lastTime = nowSec;

        // Blue dims at 1 and 9 and shows at 4 and 13. Red dims at 3 and 12 and shows at 6 and 16.
        // Between these seconds each group holds its state.
        if (nowSec == 1 || nowSec == 9)
            ShowOrClose(0, false);
        else if (nowSec == 4 || nowSec == 13)
            ShowOrClose(0, true);
        if (nowSec == 3 || nowSec == 12)
            ShowOrClose(1, false);
        else if (nowSec == 6 || nowSec == 16)
            ShowOrClose(1, true);

        // Yellow dims at 0, 5, 10 and 15 and shows at 2, 7, 12 and 17.
        if (nowSec % 5 == 0)
            ShowOrClose(2, false);
        else if (nowSec % 5 == 2)
            ShowOrClose(2, true);

    }

    /// <summary>
    /// iType 0, 1 and 2 select blue, red and yellow, and any other value does nothing. Null entries
    /// and transforms without a LensFlare are skipped.
    /// </summary>
    void ShowOrClose( int iType, bool bShow )
    {
        Transform[] lignts = null;
        switch (iType)
        {
            case 0: lignts = light_blue; break;
            case 1: lignts = light_red; break;
            case 2: lignts = light_yellow; break;
            default:
                return;
        }

        if (bShow)
        {
            for (int i = 0; i < lignts.Length; ++i)
            {
                if (lignts[i] == null) continue;
                LensFlare lens = lignts[i].GetComponent<LensFlare>();
                if (lens != null)
                {
                    lens.brightness = 0.3f;
                }
            }
        }
        else
        {
            for (int i = 0; i < lignts.Length; ++i)
            {
                if (lignts[i] == null) continue;
                LensFlare lens = lignts[i].GetComponent<LensFlare>();
                if (lens != null)
                {
                    lens.brightness = 0.1f;
                }
            }
        }

    }
}
