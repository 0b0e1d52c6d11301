/*
 * Describes an area as nested tables: the area holds maps keyed by int, and each map holds boss
 * entries keyed by int, each with a name and a tili value.
 */
using System.Collections.Generic;
public class PublicFubenDataMapDataBossData {
    public string name;
    public int tili;
};
public class PublicFubenDataMapData {
    public int mapId;

    public string mapName;
    
    public Dictionary<int, PublicFubenDataMapDataBossData> bossInfo = new Dictionary<int, PublicFubenDataMapDataBossData>();
};
public class PublicFubenData {
    public int tmpId;

    public string areaName;

    public string descr;

    public string descr2;

    public string descr3;

    public string descr4;

    public string descr5;

    public string descr6;
    
    /// <summary>
    /// Created empty with the instance, so maps can be added without a null check.
    /// </summary>
    public Dictionary<int, PublicFubenDataMapData> mapInfo = new Dictionary<int, PublicFubenDataMapData>();
};
