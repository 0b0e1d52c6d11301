/*
 * Plain data holder grouping five map IDs, one per mode.
 */
using UnityEngine;

public class FubenModeMapID
{
    public int commonMapId;
    public int hardMapId;
    public int hardEndMapId;
    public int guildMapId;
    public int vipActivityMapId;
}
