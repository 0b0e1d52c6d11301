/*
 * Rewards for one rank: four unsigned currency amounts and an int-to-int items table that starts
 * empty.
 */
using System.Collections.Generic;

public class RankingData {
    public int rank;

    public uint gameMoney;

    public uint gold;

    public uint TTBean;

    public uint rongyudian;

    public Dictionary<int, int> items = new Dictionary<int, int>();
}
