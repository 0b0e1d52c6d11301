using System.Collections.Generic;

/// <summary>
/// Gift record that is also its own Comparer, ordering ascending by m_gold and then by m_val.
/// </summary>
public class GuildGift :Comparer<GuildGift>{
    public int m_tmpId;

    public string m_name;

    public int m_gold;

    public int m_val;

    public int m_icon;

    public override int Compare(GuildGift x, GuildGift y)
    {
        // A null on either side counts as equal.
        if (x == null || y == null) return 0;
        // Example: gold 10 against 20 gives -10, so x sorts first; equal gold falls through to
        // m_val.
        int reVal = x.m_gold - y.m_gold;
        if (reVal != 0) return reVal;
        reVal = x.m_val - y.m_val;
        return reVal;
    }
}
