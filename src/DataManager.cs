/*
 * Parses binary game-configuration tables into in-memory caches and answers lookups against them
 * for the rest of the client, through one lazily created shared instance reached by Inst(). Each
 * Load method takes a ResObj, walks its bytes with a single running offset through the private
 * Read helpers, builds one record per row, stores it in the matching list or dictionary, and then
 * passes the resource name to GameGlobal.g_res.DelRes. The Get methods search those caches and
 * most return null when nothing matches; a few return empty lists, zero or a caller-chosen default
 * instead. Clear empties every cache and must run before a table is loaded a second time, because
 * several loaders use Dictionary.Add and throw on keys that are already present.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
using System.Text;

//------------------------客户端常用的数据管理--------------------
public class DataManager
{
    /// <summary>
    /// The single shared instance, created by the first Inst() call and reused after that. Nothing
    /// resets it to null, so Clear is the only way to drop data that has been loaded.
    /// </summary>
    private static DataManager self = null;

    //各种对应的数据资源字典
    Dictionary<int, string> sysTextData = new Dictionary<int, string>();
    /// <summary>
    /// Game text keyed by numeric id. GetGameTextByKey does not take an id directly; it finds ids
    /// written after a 'g' inside a larger string and looks each one up here.
    /// </summary>
    Dictionary<int, string> gameTextData = new Dictionary<int, string>();

    /// <summary>
    /// The ArrayList caches below are filled in file order and searched linearly. A lookup
    /// therefore costs time proportional to the table size, and when an id appears in more than one
    /// row, the first row loaded is the one returned.
    /// </summary>
    ArrayList clothesData = new ArrayList();
    ArrayList weaponShapeData = new ArrayList();
    ArrayList skillData = new ArrayList();
    ArrayList npcData = new ArrayList();
    ArrayList mapData = new ArrayList();
    ArrayList taskData = new ArrayList();
    ArrayList itemData = new ArrayList();
    ArrayList weaponAttrlvl = new ArrayList();
    ArrayList fubeninfo = new ArrayList();
    ArrayList weaponAttrAddinfo = new ArrayList();

    //成就数据
    Dictionary<int, AchievementData> achievementData_COMMON = new Dictionary<int, AchievementData>();

    //以 MapID 作为key值
    Dictionary<int, List<MapDeliver>> mapDeliverMap = new Dictionary<int, List<MapDeliver>>();

    //以 skillid 作为key值
    Dictionary<int, List<PackageAward>> mapPacketAwardMap = new Dictionary<int, List<PackageAward>>();

    //以 TempId 作为key值
    Dictionary<int, FightPowerGrow> mapFigtGrow = new Dictionary<int, FightPowerGrow>();

    //以 属性洗炼 作为key值
    Dictionary<ushort, AttrGrowData> mapAttrGrow = new Dictionary<ushort, AttrGrowData>();
    /// <summary>
    /// Keyed by the ushort level read from each DNALVL row. A later row with the same level
    /// replaces the earlier one.
    /// </summary>
    Dictionary<ushort, DNALvl> mapDnaLvl = new Dictionary<ushort, DNALvl>();
    //以 TempId 作为key值
    Dictionary<int, Building> mapBuilding = new Dictionary<int, Building>();
    //以 level 作为key值
    Dictionary<int, MachineData> mapMachine = new Dictionary<int, MachineData>();
    //以 type_level_quality 作为key值
    Dictionary<string, FightPowerGrowRecastData> mapFightPowerGrowRecast = new Dictionary<string, FightPowerGrowRecastData>();

    //以 type_quality 作为key值
    Dictionary<string, FightPowerGrowLvlData> mapFightPowerGrowLvl = new Dictionary<string, FightPowerGrowLvlData>();

    /// <summary>
    /// Keyed by the formula's own _id field. The int at the start of each row is read and
    /// discarded, not used as the key.
    /// </summary>
    Dictionary<int, FormulaData> mapFormula = new Dictionary<int, FormulaData>();
    /// <summary>
    /// Keyed by the string tempID + "_" + level, so each level of a template is a separate entry.
    /// GetTowerMaxLvl counts these entries per template.
    /// </summary>
    Dictionary<string, TowerData> mapTower = new Dictionary<string, TowerData>();

    /// <summary>
    /// Holds every monster-mode step row in one list. Rows are grouped by m_iMode only when a query
    /// runs.
    /// </summary>
    ArrayList monsterMode = new ArrayList();

    /// <summary>
    /// Keyed by weaponType + "+" + level; for example, type 3 at level 10 gives "3+10". The loader
    /// uses Add, so a repeated pair throws.
    /// </summary>
    Dictionary<string, WeaponExpData> weaponExpData = new Dictionary<string, WeaponExpData>();
    /// <summary>
    /// Uses the same "type+level" string key format as weaponExpData and is also filled with Add,
    /// so a repeated pair throws.
    /// </summary>
    Dictionary<string, WeaponAdvanceData> weaponAdvanceData = new Dictionary<string, WeaponAdvanceData>();

    /// <summary>
    /// Keyed by map id and filled with Add, so a map id that appears twice in the table throws
    /// during loading.
    /// </summary>
    Dictionary<int, ActionDuplicateData> actionDuplicateData = new Dictionary<int, ActionDuplicateData>();

    /// <summary>
    /// Public, and GetTreasureGoldData returns it directly, so every caller shares this same list
    /// and can change it. Entries are unique by m_iTempID.
    /// </summary>
    public List<STreasureData> treasure_gold_Data = new List<STreasureData>();
    /// <summary>
    /// Holds treasure rows whose type is above 1, unique by m_iTempID. GetTreasureRmbData returns
    /// this list itself, not a copy.
    /// </summary>
    public List<STreasureData> treasure_rmb_Data = new List<STreasureData>();

    //以 KeyID 作为key值
    Dictionary<int, FightPowerGrowSkill> fightGrowSillData = new Dictionary<int, FightPowerGrowSkill>();

    /// <summary>
    /// Keyed by m_id. Later rows with the same id overwrite earlier ones.
    /// </summary>
    Dictionary<int, BoxerMonster> boxerMonsterData = new Dictionary<int, BoxerMonster>();

    //以 TaskID 作为key值 //战场每日任务
    Dictionary<int, EveryDayTaskData> everyDayTaskData = new Dictionary<int, EveryDayTaskData>();

    /// <summary>
    /// Drop rows grouped by their leading key. Each list keeps its rows in file order.
    /// </summary>
    Dictionary<int, List<DropData>> dropData = new Dictionary<int, List<DropData>>();

    /// <summary>
    /// Keyed by the short level of each guild-level row.
    /// </summary>
    Dictionary<short, GuildLvlData> guildLvlData = new Dictionary<short, GuildLvlData>();

    /// <summary>
    /// Guild gifts keyed by m_tmpId. A repeated id keeps the later row.
    /// </summary>
    Dictionary<int, GuildGift> guildGiftData = new Dictionary<int, GuildGift>();

    /// <summary>
    /// Keyed by the first non-zero sub-map id of each row, not by the row's tmpId.
    /// </summary>
    Dictionary<int, PublicFubenData> publicFubenData = new Dictionary<int, PublicFubenData>();

    /// <summary>
    /// Keyed by tmpId. The type filters below scan every value each time they are called.
    /// </summary>
    Dictionary<int, GameReward> gameRewardData = new Dictionary<int, GameReward>();

    /// <summary>
    /// Keyed by rank. GetRankingDataList hands out this dictionary itself.
    /// </summary>
    Dictionary<int, RankingData> rankingData = new Dictionary<int, RankingData>();

    /// <summary>
    /// Filled with Add, so a duplicated id throws during loading.
    /// </summary>
    Dictionary<int, Shiji> shijiData = new Dictionary<int, Shiji>();
    /// <summary>
    /// Filled with Add. Each entry points to its parent through m_iMainId, which GetShijiSubList
    /// filters on.
    /// </summary>
    Dictionary<int, ShijiSub> shijiSubData = new Dictionary<int, ShijiSub>();

    /// <summary>
    /// Private, so an instance can only be obtained through Inst().
    /// </summary>
    private DataManager() { }

    /// <summary>
    /// Creates the instance on first use. Every field already holds an empty collection at that
    /// point, so getters called before any Load find nothing, instead of running into null
    /// collections.
    /// </summary>
    public static DataManager Inst()
    {
        if (self == null)
        {
            self = new DataManager();
        }

        return self;
    }

    /// <summary>
    /// Empties every cache but keeps the same collection objects. Lists and dictionaries already
    /// handed to callers (the treasure lists, the fuben list, and the ranking and public fuben
    /// dictionaries) are emptied as well. Loaders that call Add on fixed or unique keys, such as
    /// LoadMapdeliverData, LoadAchievementData and LoadShijiData, need this call before they run
    /// again.
    /// </summary>
    public void Clear()
    {
        sysTextData.Clear();
        gameTextData.Clear();

        clothesData.Clear();
        weaponShapeData.Clear();
        skillData.Clear();
        npcData.Clear();
        mapData.Clear();
        taskData.Clear();
        itemData.Clear();
        weaponAttrlvl.Clear();
        fubeninfo.Clear();
        weaponAttrAddinfo.Clear();

        achievementData_COMMON.Clear();

        mapDeliverMap.Clear();
        mapPacketAwardMap.Clear();
        mapFigtGrow.Clear();

        mapAttrGrow.Clear();
        mapDnaLvl.Clear();
        mapBuilding.Clear();
        mapMachine.Clear();
        mapFightPowerGrowRecast.Clear();
        mapFightPowerGrowLvl.Clear();
        mapFormula.Clear();
        mapTower.Clear();
        monsterMode.Clear();

        weaponExpData.Clear();
        weaponAdvanceData.Clear();

        actionDuplicateData.Clear();

        treasure_gold_Data.Clear();
        treasure_rmb_Data.Clear();

        fightGrowSillData.Clear();
        boxerMonsterData.Clear();
        everyDayTaskData.Clear();

        dropData.Clear();

        guildLvlData.Clear();
        guildGiftData.Clear();

        publicFubenData.Clear();
        gameRewardData.Clear();
        rankingData.Clear();

        shijiData.Clear();
        shijiSubData.Clear();
    }

    /// <summary>
    /// All numeric readers decode with BitConverter, which follows the host byte order
    /// (BitConverter.IsLittleEndian). Each one moves the shared offset forward by the value's size.
    /// Reading past the end of the array throws; the rows of the current table stored before that
    /// point stay in the cache, and DelRes is not reached.
    /// </summary>
    private int ReadInt(byte[] bytes, ref int read_offset)
    {
        int value = BitConverter.ToInt32(bytes, read_offset);
        read_offset += 4;
        return value;
    }

    /// <summary>
    /// Unsigned four-byte read. Used for currency and reward fields that the record types declare
    /// as uint.
    /// </summary>
    private uint ReadUInt(byte[] bytes, ref int read_offset)
    {
        uint value = BitConverter.ToUInt32(bytes, read_offset);
        read_offset += 4;
        return value;
    }

    /// <summary>
    /// Two-byte unsigned read. It also reads the length prefix of every string, which caps a single
    /// string at 65535 bytes.
    /// </summary>
    private ushort ReadUshort(byte[] bytes, ref int read_offset)
    {
        ushort value;
        value = BitConverter.ToUInt16(bytes, read_offset);
        read_offset += 2;
        return value;
    }
    
    /// <summary>
    /// Two-byte signed read. Used for the id count in fight-grow rows and for guild levels.
    /// </summary>
    private short Readshort(byte[] bytes, ref int read_offset)
    {
        short value;
        value = BitConverter.ToInt16(bytes, read_offset);
        read_offset += 2;
        return value;
    }
    
    /// <summary>
    /// Four-byte IEEE single, in the same host byte order as the integer readers. Used for
    /// positions and map bounds.
    /// </summary>
    private float ReadFloat(byte[] bytes, ref int read_offset)
    {
        float value;
        value = BitConverter.ToSingle(bytes, read_offset);
        read_offset += 4;
        return value;
    }
    
    /// <summary>
    /// Reinterprets the raw byte as signed, so 0xFF becomes -1.
    /// </summary>
    private sbyte ReadSbyte(byte[] bytes, ref int read_offset)
    {
        sbyte value;
        value = (sbyte)bytes[read_offset];
        read_offset += 1;
        return value;
    }
    
    /// <summary>
    /// Used for one-byte counts and flags. Callers treat only 1 as true; every other value,
    /// including 2, reads as false.
    /// </summary>
    private byte ReadByte(byte[] bytes, ref int read_offset)
    {
        byte value;
       
        value = bytes[read_offset];
        read_offset += 1;
        return value;
    }

    /// <summary>
    /// A string is stored as a two-byte length followed by that many UTF-8 bytes, with no
    /// terminator. A length of 0 gives an empty string and leaves the offset just past the prefix.
    /// With isRemoveSign, every newline character is removed; the NPC, formula, achievement and
    /// monster-mode loaders use this for some names and descriptions.
    /// </summary>
    private string ReadString(byte[] bytes, ref int read_offset, bool isRemoveSign = false)
    {
        ushort strLen = ReadUshort(bytes, ref read_offset);
        string value = System.Text.Encoding.UTF8.GetString(bytes, read_offset, strLen);
        read_offset += strLen;

        if (isRemoveSign)
            value = value.Replace("\n", string.Empty);
        return value;
    }

    /********************************************加载系统文本数据*************************************************/
    public void LoadSysTextData(ResObj res)
    {
        // Table layout: an int row count, then for each row an int id and a length-prefixed
        // string.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            int srcText = ReadInt(bytes, ref readOffset);
            // "[n]" markers become newlines before the blank check. An entry holding only "[n]"
            // turns into "\n", trims to empty, and is skipped.
            string replaceText = AnalyticalText(ReadString(bytes, ref readOffset));

            // Blank entries are never stored, so GetSystemTextByKey returns its fallback for those
            // ids instead of whitespace.
            if (replaceText.Trim() == string.Empty)
                continue;

            // Uses the indexer, so if an id repeats, the later text is kept.
            sysTextData[srcText] = replaceText;
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /********************************************加载游戏文本数据*************************************************/
    public void LoadGameTextData(ResObj res)
    {
        // Same layout, marker conversion and blank filtering as the system text table, but rows go
        // into gameTextData for GetGameTextByKey.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            int srcText = ReadInt(bytes, ref readOffset);
            string replaceText = AnalyticalText(ReadString(bytes, ref readOffset));

            if (replaceText.Trim() == string.Empty)
                continue;

            gameTextData[srcText] = replaceText;
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    //解析换行符[n]
    private string AnalyticalText(string value)
    {
        // Replaces only the exact three-character marker "[n]". Other bracketed text is left as it
        // is.
        value = value.Replace("[n]", "\n");

        return value;
    }

    /// <summary>
    /// Dictionary lookup with a fallback the caller chooses; if none is given, the fallback is an
    /// empty string.
    /// </summary>
    public string GetSystemTextByKey(int key, string szDefault = "")
    {
        return sysTextData.ContainsKey(key) ? sysTextData[key] : szDefault;
    }

    /// <summary>
    /// Treats the input as text with ids embedded after the letter 'g'. It splits on every 'g'; for
    /// each non-empty piece it reads the leading digits as an id, appends that id's text if it is
    /// loaded, then appends the rest of the piece unchanged. Example: "g12g34 abc" splits into "",
    /// "12" and "34 abc", giving text[12] + text[34] + " abc". Digits whose id is not loaded are
    /// dropped, and every literal 'g' is consumed as a separator.
    /// </summary>
    public string GetGameTextByKey(string key)
    {
        // A key with fewer than two characters cannot hold both a 'g' and a digit, so it is
        // returned unchanged.
        if (key.Length < 2)
            return key;

        string[] values = key.Split(new char[] { 'g' });
        // With no 'g' present, Split returns a single piece and the key comes back untouched.
        if (values.Length < 2)
            return key;

        string retValue = string.Empty;
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i].Length == 0)
                continue;

            int id = 0;
            char[] values_2 = values[i].ToCharArray();
            // pos ends up as the index of the first non-numeric character, or stays -1 when the
            // whole piece is numeric.
            int pos = -1;
            for (int j = 0; j < values_2.Length; j++)
            {
                if (char.IsNumber(values_2[j]))
                    continue;
                else
                {
                    pos = j;
                    break;
                }
            }

            // The piece is all digits, so the whole piece is used as an id and nothing else is
            // appended.
            if (-1 == pos)
            {
                if (int.TryParse(values[i], out id) && gameTextData.ContainsKey(id))
                    retValue += gameTextData[id];
            }
            else
            {
                // A piece that starts with a non-digit has pos 0, so the id string is empty,
                // TryParse fails, and the whole piece is appended as plain text. For example,
                // "abcg5" yields "abc" followed by text[5].
                if (int.TryParse(values[i].Substring(0, pos), out id) && gameTextData.ContainsKey(id))
                    retValue += gameTextData[id];
                retValue += values[i].Substring(pos);
            }
        }

        return retValue;
    }

    public void LoadItemData(ResObj res)
    {
        // Per item: the key id, name and description, then five ints (icon, skill, type, quality,
        // sell price), a flag byte, and one more byte that is read only to keep the offset
        // aligned.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);
        
        for (int i = 0; i < len; i++)
        {
            BaseGoodsTemplate itemData = new BaseGoodsTemplate();
            itemData.m_iKeyID = ReadInt(bytes, ref readOffset);
            itemData.m_sName = ReadString(bytes, ref readOffset);
            itemData.m_sDescription = ReadString(bytes, ref readOffset);
            itemData.m_iIcoID = ReadInt(bytes, ref readOffset);
            itemData.m_iSkillID = ReadInt(bytes, ref readOffset);
            itemData.m_iType = ReadInt(bytes, ref readOffset);
            itemData.m_iQuality = ReadInt(bytes, ref readOffset);
            itemData.m_iSellPrice = ReadInt(bytes, ref readOffset);
            itemData.m_bRnd = ReadByte(bytes, ref readOffset) == 1 ? true : false;
            ReadByte(bytes, ref readOffset);// 预留

            // The this. prefix separates the cache field from the local variable of the same name
            // declared above.
            this.itemData.Add(itemData);
        }
       
        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Scans every item in load order and returns the first whose key matches, or null if none
    /// does.
    /// </summary>
    public BaseGoodsTemplate GetItemDataByKey(int keyID)
    {
        if ((null == itemData) || (itemData.Count == 0))
            return null;

        foreach (BaseGoodsTemplate iData in itemData)
        {
            if (iData.m_iKeyID == keyID)
            {
                return iData;
            }
        }

        return null;
    }

    /********************************************加载ATTR_GROW数据*************************************************/
    //属性洗炼等级
    public void LoadAttrGrowData(ResObj res)
    {
        // Per row: an ignored int, a ushort level, then exactly eight (key, value) int pairs.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            AttrGrowData attrData = new AttrGrowData();
            ReadInt(bytes, ref readOffset);
            attrData.m_lvl = ReadUshort(bytes, ref readOffset);
            for (int j = 0; j < 8; j++)
            {
                int k = ReadInt(bytes, ref readOffset);
                int v = ReadInt(bytes, ref readOffset);

                // A pair with a zero key or a zero value is treated as an empty slot and left out
                // of m_items. Both ints are still read, so the next row starts at the right
                // offset.
                if (k == 0 || v == 0)
                    continue;

                attrData.m_items[k] = v;
            }

            // Keyed by level. A repeated level keeps the later row.
            mapAttrGrow[attrData.m_lvl] = attrData;
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Returns null both when nothing is loaded and when the level has no row.
    /// </summary>
    public AttrGrowData GetAttrGrowByKey(ushort lvl)
    {
        if ((null == mapAttrGrow) || (mapAttrGrow.Count == 0))
            return null;

        if (mapAttrGrow.ContainsKey(lvl))
            return mapAttrGrow[lvl];

        return null;
    }

    /********************************************加载BUILDING数据*************************************************/
    //建筑
    public void LoadBuildingData(ResObj res)
    {
        // Per building: template id, name, description, six ints (the radius among them), a
        // byte-counted item list, build model id, game gold, two fixed (key, value) slots, and
        // finally the rmb cost.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            Building building = new Building();
            building.m_tmpId = ReadInt(bytes, ref readOffset);
            building.m_name = ReadString(bytes, ref readOffset);
            building.m_describe = ReadString(bytes, ref readOffset);
            building.m_type = ReadInt(bytes, ref readOffset);
            building.m_modelId = ReadInt(bytes, ref readOffset);
            building.m_chartletId = ReadInt(bytes, ref readOffset);
            // The file stores thousandths, so 1500 becomes 1.5f.
            building.m_radius = ReadInt(bytes, ref readOffset) * 0.001f;
            building.m_iconId = ReadInt(bytes, ref readOffset);
            building.m_time = ReadInt(bytes, ref readOffset);

            // The count is one byte, so a building lists at most 255 item pairs.
            byte itemLen = ReadByte(bytes, ref readOffset);
            for (int j = 0; j < itemLen; j++)
            {
                // Arguments are evaluated left to right, so the first int read is the key and the
                // second the value. Add throws if a building lists the same key twice.
                building.m_itemId.Add(ReadInt(bytes, ref readOffset), ReadInt(bytes, ref readOffset));
            }

            building.m_ibuildModelID = ReadInt(bytes, ref readOffset);
            building.m_iGameGold = ReadInt(bytes, ref readOffset);
            // Exactly two (key, value) slots follow. Slots with a zero key or value are skipped
            // but still read.
            for (int k = 0; k < 2; k++)
            {
                int key = ReadInt(bytes, ref readOffset);
                int val = ReadInt(bytes, ref readOffset);

                if (key == 0 || val == 0)
                    continue;

                building.m_dataList[key] = val;
            }
            building.m_iRmb = ReadInt(bytes, ref readOffset);

            // Keyed by template id. A later row with the same id replaces the earlier building.
            mapBuilding[building.m_tmpId] = building;
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Returns null both before loading and for an unknown template id.
    /// </summary>
    public Building GetBuildingByKey(int tmpId)
    {
        if ((null == mapBuilding) || (mapBuilding.Count == 0))
            return null;

        if (mapBuilding.ContainsKey(tmpId))
            return mapBuilding[tmpId];

        return null;
    }

    //获取所有的塔类
    public List<Building> GetBuildgAllTower()
    {
        // Returns null rather than an empty list, both when no buildings are loaded and when none
        // qualify, so callers must check for null.
        if ((null == mapBuilding) || (mapBuilding.Count == 0))
            return null;

        List<Building> towerLIst = new List<Building>();
        foreach (KeyValuePair<int, Building> kvp in mapBuilding)
        {
            // Keeps gun-tower buildings whose template id is above 10; ids of 10 or below are left
            // out even when the type matches. The result follows the dictionary's enumeration
            // order.
            if(kvp.Value.m_type==(int)GameDefine.eBuildingType.BUILDING_TYPE_GUNTOWER && kvp.Key>10)
            {
                towerLIst.Add(kvp.Value);
            }
        }

        if (towerLIst.Count == 0)
            return null;

        return towerLIst;
    }

    //获取所有种子
    public List<CWare> GetAllSeed()
    {
      // Builds one summary ware for each distinct item id found in the farm package grid. The
      // first pass collects ids in first-seen order and skips repeats. The second pass drops ids
      // at or below EOT_NONE, asks CUserItemData for the total count of each remaining id, and
      // builds a ware from that count. Unlike the other getters, this reads the player's inventory
      // rather than a loaded table, and it returns an empty list rather than null.
      List<int> mylist= new List<int>();
      ArrayList tmpList = CUserItemData.Inst().GetWareList((int)GameDefine.PACKAGE_GRID_TYPE.PACKAGE_GRID_TYPE_FARM, false);
      for (int i = 0; i < tmpList.Count; i++)
      {

          int iter = ((CWare)tmpList[i]).m_iItemID;
          // List.Contains is a linear search, so this removal of duplicates is quadratic in the
          // number of farm wares.
          if (true == mylist.Contains(iter))
              continue;

          mylist.Add(iter);
      }
      List<CWare> seedList = new List<CWare>();
      for (int i = 0; i < mylist.Count; i++)
      {
          int tmpId = mylist[i];
          if (tmpId <= (ushort)GameDefine.OBJECT_TYPE_ID.EOT_NONE) //客户端通过iID非法过滤
          {
              continue;
          }

          // The count covers every stack of this id, so several stacks of one seed become a single
          // entry with their combined count.
          int sum = CUserItemData.Inst().GetAllWareSum(tmpId);
          CWare tValue = CUserItemData.Inst().InitWare(tmpId, sum);
          seedList.Add(tValue);
      }
        return seedList;
    }

    /********************************************加载DNALVL数据*************************************************/
    public void LoadDnaLvlData(ResObj res)
    {
        // Per row: an ignored int, a ushort level, a cost count and a percent int. Rows are keyed
        // by level, and a repeated level keeps the later row.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            DNALvl dnaLvl = new DNALvl();
            ReadInt(bytes, ref readOffset);
            dnaLvl.lvl = ReadUshort(bytes, ref readOffset);
            dnaLvl.m_costNum = ReadInt(bytes, ref readOffset);
            dnaLvl.m_precent = ReadInt(bytes, ref readOffset);

            mapDnaLvl[dnaLvl.lvl] = dnaLvl;
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    public DNALvl GetDnaLvlByKey(ushort lvl)
    {
        if ((null == mapDnaLvl) || (mapDnaLvl.Count == 0))
            return null;

        if (mapDnaLvl.ContainsKey(lvl))
            return mapDnaLvl[lvl];

        return null;
    }

    /********************************************加载FIGHTGROW数据*************************************************/
    //战斗力
    public void LoadFightGrowData(ResObj res)
    {
        // Each row names several template ids that share one set of values. Layout: a short count
        // of ids, the ids themselves, type, required level, max level, quality, a byte-counted
        // (key, value) attribute list, and a skill type. One FightPowerGrow is stored for each
        // listed id.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);
        for (int i = 0; i < len; i++)
        {
            ReadInt(bytes, ref readOffset);
            // A count of zero or less reads no ids, and the row then adds nothing to the map,
            // although its other fields are still read.
            short num = Readshort(bytes, ref readOffset);
            List<int> condition = new List<int>();
            for (int j = 0; j < num; j++)
            {
                condition.Add(ReadInt(bytes, ref readOffset));
            }
            int type = ReadInt(bytes, ref readOffset);
            int needLvl = ReadInt(bytes, ref readOffset);
            int maxlv = ReadInt(bytes, ref readOffset);
            int quality = ReadInt(bytes, ref readOffset);
            int attrNum = ReadByte(bytes, ref readOffset);
            Dictionary<int, int> attr = new Dictionary<int, int>();
            for (int j = 0; j < attrNum; j++)
            {
                int key = ReadInt(bytes, ref readOffset);
                int val = ReadInt(bytes, ref readOffset);
                // Add throws if a row repeats an attribute key.
                attr.Add(key, val);
            }
            int skillType = ReadInt(bytes, ref readOffset);
            // Every record built from this row holds the same attr dictionary instance, so a
            // change to one record's m_attr is seen through all the other ids from that row.
            foreach (int tmpId in condition)
            {
                FightPowerGrow gData = new FightPowerGrow();
                gData.tempId = tmpId;
                gData.type = type;
                gData.needLvl = needLvl;
                gData.maxlv = maxlv;
                gData.quality = quality;
                gData.m_attr = attr;
                gData.skillType = skillType;
                // If a later row lists the same template id, it replaces the earlier record.
                mapFigtGrow[gData.tempId] = gData;
            }
        }
        

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Looks up a single template id. Returns null before loading and for ids that no row listed.
    /// </summary>
    public FightPowerGrow GetFightGrowByKey(int tmpId)
    {
        if ((null == mapFigtGrow) || (mapFigtGrow.Count == 0))
            return null;

        if (mapFigtGrow.ContainsKey(tmpId))
            return mapFigtGrow[tmpId];

        return null;
    }

    /********************************************加载WEAPONATTRLVL数据*************************************************/
    public void LoadWeaponAttrLvlData(ResObj res)
    {
        // Per row: an ignored int, a ushort level, then 20 ints in four groups of five (min hurt,
        // max hurt, precision, crit chance, crit magnification) for shield, gun, hands and staff,
        // and finally the max weapon experience.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            WeaponLvlAtr atrData = new WeaponLvlAtr();
            ReadInt(bytes, ref readOffset);

            atrData.m_iLvl = ReadUshort(bytes, ref readOffset);

            atrData.m_iShieldMinHurt = ReadInt(bytes, ref readOffset);
            atrData.m_iShieldMaxHurt = ReadInt(bytes, ref readOffset);
            atrData.m_iShieldPrecision = ReadInt(bytes, ref readOffset);
            atrData.m_iShieldCritProba = ReadInt(bytes, ref readOffset);
            atrData.m_iShieldCritMagnification = ReadInt(bytes, ref readOffset);
            atrData.m_iGunMinHurt = ReadInt(bytes, ref readOffset);
            atrData.m_iGunMaxHurt = ReadInt(bytes, ref readOffset);
            atrData.m_iGunPrecision = ReadInt(bytes, ref readOffset);
            atrData.m_iGunCritProba = ReadInt(bytes, ref readOffset);
            atrData.m_iGunCritMagnification = ReadInt(bytes, ref readOffset);
            atrData.m_iHandsMinHurt = ReadInt(bytes, ref readOffset);
            atrData.m_iHandsMaxHurt = ReadInt(bytes, ref readOffset);
            atrData.m_iHandsPrecision = ReadInt(bytes, ref readOffset);
            atrData.m_iHandsCritProba = ReadInt(bytes, ref readOffset);
            atrData.m_iHandsCritMagnification = ReadInt(bytes, ref readOffset);
            atrData.m_iStaffMinHurt = ReadInt(bytes, ref readOffset);
            atrData.m_iStaffMaxHurt = ReadInt(bytes, ref readOffset);
            atrData.m_iStaffPrecision = ReadInt(bytes, ref readOffset);
            atrData.m_iStaffCritProba = ReadInt(bytes, ref readOffset);
            atrData.m_iStaffCritMagnification = ReadInt(bytes, ref readOffset);
            atrData.m_iMaxWeaponExp = ReadInt(bytes, ref readOffset);

            weaponAttrlvl.Add(atrData);
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Linear scan that returns the first row whose level equals lvl. A level above 65535 can never
    /// match, because stored levels are ushort.
    /// </summary>
    public WeaponLvlAtr GetWeaponAttrLvlDataByLvl(int lvl)
    {
        if ((null == weaponAttrlvl) || (weaponAttrlvl.Count == 0))
            return null;

        foreach (WeaponLvlAtr weaponAttr in weaponAttrlvl)
        {
            if (weaponAttr.m_iLvl == lvl)
            {
                return weaponAttr;
            }
        }
        return null;
    }

    //获取武器对应等级的最大经验值
    public int GetWeaponMaxExp(int lvl)
    {
        // A missing level returns 0, the same value as a level configured with zero experience.
        WeaponLvlAtr data = GetWeaponAttrLvlDataByLvl(lvl);
        if (data == null)
            return 0;

        return data.m_iMaxWeaponExp;
    }

    /********************************************加载WEAPONATTRADD数据*************************************************/
    //武器洗炼
    public void LoadWeaponAttrAddData(ResObj res)
    {
        // Per row: template id, cost count, game-money cost, and five attribute increments, all
        // four-byte ints.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            WeaponAttrAdd attrAdd = new WeaponAttrAdd();
            attrAdd.m_iTmpID = ReadInt(bytes, ref readOffset); //1为已加价洗炼过的基础属性
            attrAdd.m_iCostNum = ReadInt(bytes, ref readOffset);
            attrAdd.m_iCostGameMoney = ReadInt(bytes, ref readOffset);
            attrAdd.m_iMinHurt = ReadInt(bytes, ref readOffset);
            attrAdd.m_iPrecision = ReadInt(bytes, ref readOffset);
            attrAdd.m_iCritProba = ReadInt(bytes, ref readOffset);
            attrAdd.m_iCritMagnification = ReadInt(bytes, ref readOffset);
            attrAdd.m_iElementEffect = ReadInt(bytes, ref readOffset);
            weaponAttrAddinfo.Add(attrAdd);
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    public WeaponAttrAdd GetWeaponAttrAddDataBySum(int sum)
    {
        // The lookup id is sum + 2, so sum 0 finds the row with m_iTmpID 2 and sum 3 finds the row
        // with m_iTmpID 5.
        int id = sum + 2;

        if ((null == weaponAttrAddinfo) || (weaponAttrAddinfo.Count == 0))
            return null;

        foreach (WeaponAttrAdd weaponAttr in weaponAttrAddinfo)
        {
            if (weaponAttr.m_iTmpID == id)
            {
                return weaponAttr;
            }
        }
        return null;
    }

    /********************************************加载MAPDELIVER数据*************************************************/
    public void LoadMapdeliverData(ResObj res)
    {
        // The four delivery types are registered before parsing; rows with any other type are read
        // and then discarded. Add throws if these keys already exist, so Clear must run before
        // this loader is used again.
        mapDeliverMap.Add((int)GameDefine.eMapDeliverType.MAPDELIVER_TYPE_APAGE, new List<MapDeliver>());  //随机传送
        mapDeliverMap.Add((int)GameDefine.eMapDeliverType.MAPDELIVER_TYPE_BATTLEFIELD, new List<MapDeliver>());//战场
        mapDeliverMap.Add((int)GameDefine.eMapDeliverType.MAPDELIVER_TYPE_DRAGONLAND, new List<MapDeliver>());//龙之国
        mapDeliverMap.Add((int)GameDefine.eMapDeliverType.MAPDELIVER_TYPE_AWAY_SHOP, new List<MapDeliver>());

        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            //每个传送数据的key值
            int key = ReadInt(bytes, ref readOffset);
            // The row's leading key is only read to advance the offset; it is not stored on the
            // MapDeliver.
            MapDeliver tmp = new MapDeliver();

            tmp.m_sName = ReadString(bytes, ref readOffset);
            tmp.m_x = ReadFloat(bytes, ref readOffset);
            tmp.m_y = ReadFloat(bytes, ref readOffset);
            tmp.m_z = ReadFloat(bytes, ref readOffset);

            tmp.m_iMapId = ReadInt(bytes, ref readOffset);
            int type = ReadInt(bytes, ref readOffset);

            // Rows are appended in file order within their type's list.
            if (mapDeliverMap.ContainsKey(type))
                mapDeliverMap[type].Add(tmp);
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Returns the live list held in the cache, so any change a caller makes to it stays. Before
    /// loading, the dictionary is empty and the result is null.
    /// </summary>
    public List<MapDeliver> GetMapdeliverData(int type)
    {
        if (mapDeliverMap.Count == 0)
            return null;

        if (mapDeliverMap.ContainsKey(type))
            return mapDeliverMap[type];

        return null;
    }

    /********************************************加载PACKAGEAWARD数据*************************************************/
    public void LoadPacketAwardData(ResObj res)
    {
        // Per row: an ignored int, the id used as the dictionary key, then six fixed (type, item
        // id, count) slots.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            ReadInt(bytes, ref readOffset);
            int tmpId = ReadInt(bytes, ref readOffset);

            // A new list replaces any earlier list for the same id, so when rows repeat an id,
            // only the last row's awards remain.
            mapPacketAwardMap[tmpId] = new List<PackageAward>();
            for (int j = 0; j < 6; j++)
            {
                int type = ReadInt(bytes, ref readOffset);
                //没有东西在配表里面的，跳过
                if (type == 0)
                {
                    // An empty slot's item id and count are still read, which keeps every slot at
                    // twelve bytes.
                    ReadInt(bytes, ref readOffset);
                    ReadInt(bytes, ref readOffset);
                    continue;
                }

                PackageAward tPackageAward = new PackageAward();
                tPackageAward.m_iType = type;
                tPackageAward.m_iItemId = ReadInt(bytes, ref readOffset);
                tPackageAward.m_iNum = ReadInt(bytes, ref readOffset);

                mapPacketAwardMap[tmpId].Add(tPackageAward);
            }
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Looks up by the id read second in each row. Returns the cached list itself, or null when the
    /// id is unknown or nothing is loaded.
    /// </summary>
    public List<PackageAward> GetPacketAwardData(int skillId)
    {
        if (mapPacketAwardMap.Count == 0)
            return null;

        if (mapPacketAwardMap.ContainsKey(skillId))
            return mapPacketAwardMap[skillId];

        return null;
    }

    /********************************************加载CLOTHESINF数据*************************************************/
    public void LoadClothesData(ResObj res)
    {
        // Per row: key id, name, description, then icon, body, texture and head ids, and four
        // attribute ints.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            ClothesData tClothes = new ClothesData();

            tClothes.m_iKeyID = ReadInt(bytes, ref readOffset);
            tClothes.m_sName = ReadString(bytes, ref readOffset);
            tClothes.m_sDescription = ReadString(bytes, ref readOffset);
            tClothes.m_iIcoID = ReadInt(bytes, ref readOffset);
            tClothes.m_iBodyID = ReadInt(bytes, ref readOffset);
            tClothes.m_iTextureID = ReadInt(bytes, ref readOffset);
            tClothes.m_iHeadID = ReadInt(bytes, ref readOffset);
            tClothes.m_iDiplomacy = ReadInt(bytes, ref readOffset);
            tClothes.m_iLucky = ReadInt(bytes, ref readOffset);
            tClothes.m_iVitality = ReadInt(bytes, ref readOffset);
            tClothes.m_iKnowledge = ReadInt(bytes, ref readOffset);

            clothesData.Add(tClothes);
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Linear scan that returns the first clothes row with this key, or null.
    /// </summary>
    public ClothesData GetClothesDataByKey(int keyID)
    {
        if ((null == clothesData) || (clothesData.Count == 0))
            return null;

        foreach (ClothesData pCloth in clothesData)
        {
            if (pCloth.m_iKeyID == keyID)
            {
                return pCloth;
            }
        }

        return null;
    }

    /********************************************加载WEAPONSHAPEINF数据*************************************************/
    public void LoadWeaponShapeData(ResObj res)
    {
        // Per row: key id, name, model id, weapon type, description, an effect flag byte (only 1
        // means true), and four attribute ints.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            WeaponShapeData weaponShape = new WeaponShapeData();

            weaponShape.m_iKeyID = ReadInt(bytes, ref readOffset);
            weaponShape.m_sName = ReadString(bytes, ref readOffset);
            weaponShape.m_iModeID = ReadInt(bytes, ref readOffset);
            weaponShape.m_iWeaponType = ReadInt(bytes, ref readOffset);
            weaponShape.m_sDescription = ReadString(bytes, ref readOffset);
            weaponShape.m_bIsHasEffect = ReadByte(bytes, ref readOffset) == 1 ? true : false;
            weaponShape.m_iDiplomacy = ReadInt(bytes, ref readOffset);
            weaponShape.m_iLucky = ReadInt(bytes, ref readOffset);
            weaponShape.m_iVitality = ReadInt(bytes, ref readOffset);
            weaponShape.m_iKnowledge = ReadInt(bytes, ref readOffset);

            weaponShapeData.Add(weaponShape);
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Linear scan by key id; the first match wins.
    /// </summary>
    public WeaponShapeData GetWeaponShapeDataByKey(int keyID)
    {
        if ((null == weaponShapeData) || (weaponShapeData.Count == 0))
            return null;

        foreach (WeaponShapeData weaponShape in weaponShapeData)
        {
            if (weaponShape.m_iKeyID == keyID)
            {
                return weaponShape;
            }
        }

        return null;
    }

    /// <summary>
    /// Both the weapon type and the model id must match. If several shapes share that pair, the
    /// first one loaded is returned.
    /// </summary>
    public WeaponShapeData GetWeaponShapeByWeaponTypeMode(int type, int modeID)
    {
        if ((null == weaponShapeData) || (weaponShapeData.Count == 0))
            return null;

        foreach (WeaponShapeData weaponShape in weaponShapeData)
        {
            if (weaponShape.m_iWeaponType == type && weaponShape.m_iModeID == modeID)
            {
                return weaponShape;
            }
        }

        return null;
    }

    /********************************************加载TASKINF数据*************************************************/
    public void LoadTaskTempData(ResObj res)
    {
        // Per row: template id, name, four ints, a byte-counted reward list, four strings, the
        // next task id, the NPC name string and the map id.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            TaskInfData taskInf = new TaskInfData();

            taskInf.m_iTempId = ReadInt(bytes, ref readOffset);
            taskInf.m_sName = ReadString(bytes, ref readOffset);
            taskInf.m_iType = ReadInt(bytes, ref readOffset);
            taskInf.m_iExp = ReadInt(bytes, ref readOffset);
            taskInf.m_iGameMoney = ReadInt(bytes, ref readOffset);
            taskInf.m_iRmb = ReadInt(bytes, ref readOffset);

            // The count is one byte, so a task holds at most 255 reward pairs.
            byte rewardLen = ReadByte(bytes, ref readOffset);
            for (int j = 0; j < rewardLen; j++)
            {
                int mapKey = ReadInt(bytes, ref readOffset);
                int num = ReadInt(bytes, ref readOffset);
                // Uses the indexer, so a repeated reward key keeps the later count.
                taskInf.m_RewardItems[mapKey] = num;
            }

           
            taskInf.m_sFinishCondition = ReadString(bytes, ref readOffset);
            taskInf.m_sDesc1 = ReadString(bytes, ref readOffset);
            taskInf.m_sDesc2 = ReadString(bytes, ref readOffset);
            taskInf.m_sDesc3 = ReadString(bytes, ref readOffset);
            taskInf.m_iNextTaskId = ReadInt(bytes, ref readOffset);
            taskInf.m_sNpcName = ReadString(bytes, ref readOffset);
            taskInf.m_iMapID = ReadInt(bytes, ref readOffset);

            taskData.Add(taskInf);
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Linear scan by template id; returns null when nothing matches.
    /// </summary>
    public TaskInfData GetTaskDataByKey(int keyID)
    {
        if ((null == taskData) || (taskData.Count == 0))
            return null;

        foreach (TaskInfData data in taskData)
        {
            if (data.m_iTempId == keyID)
            {
                return data;
            }
        }

        return null;
    }

    /********************************************加载FUBENINF数据*************************************************/
    public void LoadFubenInfoTempData(ResObj res)
    {
        // Per row: map id, name, description, level, four strings, icon, a reward list, two cost
        // ints, a drop-id list, the required fuben id, and gold.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            FubenInfoData fubeninfoData = new FubenInfoData();

            fubeninfoData.m_iMapId = ReadInt(bytes, ref readOffset);
            fubeninfoData.m_sName = ReadString(bytes, ref readOffset);
            fubeninfoData.m_sDescr = ReadString(bytes, ref readOffset);
            fubeninfoData.m_sLvl = ReadInt(bytes, ref readOffset);
            fubeninfoData.m_sReconmendStr = ReadString(bytes, ref readOffset);
            fubeninfoData.m_sLabel1 = ReadString(bytes, ref readOffset);
            fubeninfoData.m_sLabel2 = ReadString(bytes, ref readOffset);
            fubeninfoData.m_sLabel3 = ReadString(bytes, ref readOffset);
            fubeninfoData.m_iIcon = ReadInt(bytes, ref readOffset);

            // The reward count here is a four-byte int, unlike the drop-id count below, which is a
            // single byte.
            int len2 = ReadInt(bytes, ref readOffset);
            for (int j = 0; j < len2; j++)
            {
                int k = ReadInt(bytes, ref readOffset);
                int v = ReadInt(bytes, ref readOffset);
                // Rewards are appended to a list, so repeated keys are all kept.
                fubeninfoData.m_rewardItem.Add(new FubenInfoReward() { key = k, val = v });
            }
            fubeninfoData.m_iCostNum = ReadInt(bytes, ref readOffset);
            fubeninfoData.m_iCostSaodang = ReadInt(bytes, ref readOffset);
            byte len3 = ReadByte(bytes, ref readOffset);
            for (int j = 0; j < len3; j++)
            {
                fubeninfoData.dropIds.Add(ReadInt(bytes, ref readOffset));
            }

            fubeninfoData.needFbId = ReadInt(bytes, ref readOffset);
            fubeninfoData.gold = ReadInt(bytes, ref readOffset);
            fubeninfo.Add(fubeninfoData);
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Linear scan by map id; the first matching row is returned.
    /// </summary>
    public FubenInfoData GetFubenInfoDataByKey(int mapid)
    {
        if ((null == fubeninfo) || (fubeninfo.Count == 0))
            return null;

        foreach (FubenInfoData data in fubeninfo)
        {
            if (data.m_iMapId == mapid)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the cache itself, not a copy, so callers see later loads and Clear.
    /// </summary>
    public ArrayList GetFubenInfoData()
    {
        return fubeninfo;
    }
    /********************************************加载SKILLDATA数据*************************************************/
    public void LoadSkillData(ResObj res)
    {
        // Per row: skill id, name, description, icon id, five timing and cost ints, the distance,
        // the action-id string, the displacement, and a ushort weapon-level requirement.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            SkillData sData = new SkillData();
            sData.m_iSkillID = ReadInt(bytes, ref readOffset);
            sData.m_sName = ReadString(bytes, ref readOffset);
            sData.m_sDesc = ReadString(bytes, ref readOffset);
            sData.m_iIconID = ReadInt(bytes, ref readOffset);
            // Signed ints are cast to uint without a range check, so -1 in the table becomes
            // 4294967295.
            sData.m_uCoolTime = (uint)ReadInt(bytes, ref readOffset);
            sData.m_uCastTime = (uint)ReadInt(bytes, ref readOffset);
            sData.m_uDegree = (uint)ReadInt(bytes, ref readOffset);
            sData.m_iExpend = ReadInt(bytes, ref readOffset);
            sData.m_uEndTime = (uint)ReadInt(bytes, ref readOffset);
            sData.m_distance = ReadInt(bytes, ref readOffset);
            sData.m_actids = ReadString(bytes, ref readOffset);
            sData.m_displace = ReadInt(bytes, ref readOffset);
            sData.m_NeedWeaponLv = ReadUshort(bytes, ref readOffset);
            // Called only after every field, m_actids included, has been filled from the row.
            sData.InitActs();
            skillData.Add(sData);
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    public SkillData GetSkillDataByID(int skillID)
    {
        if ((null == skillData) || (skillData.Count == 0))
            return null;

        foreach (SkillData data in skillData)
        {
            if (data.m_iSkillID == skillID)
            {
                return data;
            }
        }

        return null;
    }

    /********************************************加载DROPDATA数据*************************************************/
    public void LoadDropData(ResObj res)
    {
        // Per row: a group key, then type, template id, count and drop probability as ints.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;
        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            DropData dData = new DropData();
            int key = ReadInt(bytes, ref readOffset);
            dData.m_iType = ReadInt(bytes, ref readOffset);
            dData.m_iTempID = ReadInt(bytes, ref readOffset);
            dData.m_iNum = ReadInt(bytes, ref readOffset);
            dData.m_dropProbability = ReadInt(bytes, ref readOffset);
            // The first row for a key creates that key's list; later rows with the same key join
            // it.
            if (!dropData.ContainsKey(key))
            {
                dropData[key] = new List<DropData>();
            }

            dropData[key].Add(dData);
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Returns the shared list for the id, or null when the id has no rows.
    /// </summary>
    public List<DropData> GetDropDataByID(int iD)
    {
        return dropData.ContainsKey(iD) ? dropData[iD] : null;
    }

    /**********************************************加载NPCDATA数据*****************************************************/
    public void LoadNPCData(ResObj res)
    {
        // Per row: key, name and description (both with newlines removed), model and clothes ids,
        // speed and volume, then six skill ids.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            NpcInfData npcData = new NpcInfData();

            npcData.m_iKey = ReadInt(bytes, ref readOffset);
            npcData.m_sName = ReadString(bytes, ref readOffset, true);
            npcData.m_sDes = ReadString(bytes, ref readOffset, true);
            npcData.m_iModeID = ReadInt(bytes, ref readOffset);
            npcData.m_clothesID = ReadInt(bytes, ref readOffset);
            // Speed and volume are stored as thousandths, so 2500 becomes 2.5f.
            npcData.m_fSpeed = ReadInt(bytes, ref readOffset) * 0.001f;
            npcData.m_fVolume = ReadInt(bytes, ref readOffset) * 0.001f;
            npcData.m_normalSkill = ReadInt(bytes, ref readOffset);
            npcData.m_skill_1 = ReadInt(bytes, ref readOffset);
            npcData.m_skill_2 = ReadInt(bytes, ref readOffset);
            npcData.m_skill_3 = ReadInt(bytes, ref readOffset);
            npcData.m_skill_4 = ReadInt(bytes, ref readOffset);
            npcData.m_skill_5 = ReadInt(bytes, ref readOffset);

            this.npcData.Add(npcData);
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Exact, case-sensitive comparison with the stored name, whose newlines were removed during
    /// loading. The first matching NPC is returned.
    /// </summary>
    public NpcInfData GetNPCData(string name)
    {
        if ((null == npcData) || (npcData.Count == 0))
            return null;

        foreach (NpcInfData data in npcData)
        {
            if (data.m_sName == name)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Linear scan by numeric key; the first match wins.
    /// </summary>
    public NpcInfData GetNPCDataByKey(int key)
    {
        if ((null == npcData) || (npcData.Count == 0))
            return null;

        foreach (NpcInfData data in npcData)
        {
            if (data.m_iKey == key)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Per row: map id, part id, two floats for the minimum corner, a border float, grid width and
    /// height, then one byte for each grid cell.
    /// </summary>
    public void LoadMapData(ResObj res)
    {
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            MapDataTemplate data = new MapDataTemplate();
            data._mapID = ReadInt(bytes, ref readOffset);
            data._partID = ReadInt(bytes, ref readOffset);
            // Only x and z of _posMin are read from the file; y keeps whatever value the record
            // starts with.
            data._posMin.x = ReadFloat(bytes, ref readOffset);
            data._posMin.z = ReadFloat(bytes, ref readOffset);
            data._fBorder = ReadFloat(bytes, ref readOffset);
            data._girdWidth = ReadInt(bytes, ref readOffset);
            data._girdHeight = ReadInt(bytes, ref readOffset);
            // One byte per cell, width × height in total; a 4 × 3 grid holds 12 bytes.
            data._data = new byte[data._girdWidth * data._girdHeight];

            for (int j = 0; j < data._girdHeight; j++)
            {
                for (int k = 0; k < data._girdWidth; k++)
                {
                    // Cells are stored row by row. With a grid 4 wide, row 2 column 1 is at index
                    // 2 * 4 + 1 = 9.
                    data._data[j * data._girdWidth + k] = ReadByte(bytes, ref readOffset);
                }
            }

            mapData.Add(data);
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Both the map id and the part id must match. An empty cache simply gives null, because the
    /// loop finds nothing.
    /// </summary>
    public MapDataTemplate GetMapDataTemp(int mapID,int partID)
    {
        foreach (MapDataTemplate data in mapData)
        {
            if (data._mapID == mapID && partID == data._partID)
            {
                return data;
            }
        }

        return null;
    }

    /********************************************加载MACHINE数据*************************************************/

    //合成机
    public void LoadMachineData(ResObj res)
    {
        // Per row: an ignored int, the level, a ratio int, a byte-counted list of formula ids, and
        // the game-money cost.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            ReadInt(bytes, ref readOffset);

            MachineData machineData = new MachineData();
            machineData._level = ReadInt(bytes, ref readOffset);
            // Integer division drops the remainder, so 95 in the file becomes 9.
            machineData._resolutionRatio = ReadInt(bytes, ref readOffset) / 10;
            int num = ReadByte(bytes, ref readOffset);
            for (int j = 0; j < num; j++)
            {
                machineData.m_formule.Add(ReadInt(bytes, ref readOffset));
            }
            machineData.m_iCostGameMoney = ReadInt(bytes, ref readOffset);
            // Keyed by level. A repeated level keeps the later row.
            mapMachine[machineData._level] = machineData;
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Returns null before loading or for a level with no row.
    /// </summary>
    public MachineData GetMachineData(int level)
    {
        if (mapMachine.Count == 0)
            return null;

        if (mapMachine.ContainsKey(level))
            return mapMachine[level];

        return null;
    }

    //获取合成机的最大等级
    public int GetMachineMaxLvl()
    {
        // Scans the stored levels and keeps the largest. Returns 0 when nothing is loaded, and
        // also when every stored level is 0 or below.
        if (mapMachine.Count == 0)
            return 0;

        int maxLvl = 0;
        foreach (KeyValuePair<int, MachineData> kvp in mapMachine)
        {
            if (kvp.Value._level > maxLvl)
                maxLvl = kvp.Value._level;
        }

        return maxLvl;
    }

    /********************************************加载FightPowerGrowRecast数据*************************************************/
    //战斗力提示
    public void LoadFightPowerGrowRecastData(ResObj res)
    {
        // Per row: an ignored int, type, level and quality, then four (key, value) pairs; pairs
        // with a zero key or value are skipped.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);
        for (int i = 0; i < len; i++)
        {
            ReadInt(bytes, ref readOffset);

            FightPowerGrowRecastData fightPowerData = new FightPowerGrowRecastData();
            fightPowerData._type = ReadInt(bytes, ref readOffset);
            fightPowerData._level = ReadInt(bytes, ref readOffset);
            fightPowerData._quality = ReadInt(bytes, ref readOffset);
            
            for (int j = 0; j < 4; j++)
            {
                int k = ReadInt(bytes, ref readOffset);
                int v = ReadInt(bytes, ref readOffset);

                if (k == 0 || v == 0)
                    continue;

                fightPowerData._dataList[k] = v;
            }

            // Type 2, level 5, quality 3 gives the key "2_5_3". The getter builds its key the same
            // way.
            string key = fightPowerData._type + "_" + fightPowerData._level + "_" + fightPowerData._quality;
            mapFightPowerGrowRecast[key] = fightPowerData;
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    public FightPowerGrowRecastData GetFightPowerGrowRecastData(int type, int level, int quality)
    {
        if (mapFightPowerGrowRecast.Count == 0)
            return null;

        // Must match the loader's format exactly. Any combination that was not loaded returns
        // null.
        string key = type + "_" + level + "_" + quality;
        if (mapFightPowerGrowRecast.ContainsKey(key))
            return mapFightPowerGrowRecast[key];

        return null;
    }

    /********************************************加载FightPowerGrowLvl数据*************************************************/
    //战斗力提示---等阶表
    public void LoadFightPowerGrowLvlData(ResObj res)
    {
        // Per row: an ignored int, type and quality, then four (key, value) pairs; zero pairs are
        // dropped as in the recast table.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);
        for (int i = 0; i < len; i++)
        {
            ReadInt(bytes, ref readOffset);

            FightPowerGrowLvlData data = new FightPowerGrowLvlData();
            data._type = ReadInt(bytes, ref readOffset);
            data._quality = ReadInt(bytes, ref readOffset);

            for (int j = 0; j < 4; j++)
            {
                int k = ReadInt(bytes, ref readOffset);
                int v = ReadInt(bytes, ref readOffset);

                if (k == 0 || v == 0)
                    continue;

                data._dataList[k] = v;
            }

            // Type 4 with quality 2 is stored under "4_2".
            string key = data._type + "_" + data._quality;
            mapFightPowerGrowLvl[key] = data;
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    public FightPowerGrowLvlData GetFightPowerGrowLvlData(int type, int quality)
    {
        if (mapFightPowerGrowLvl.Count == 0)
            return null;

        // Same "type_quality" format as the loader, so the keys line up.
        string key = type + "_" + quality;
        if (mapFightPowerGrowLvl.ContainsKey(key))
            return mapFightPowerGrowLvl[key];

        return null;
    }

    /********************************************加载Formula数据*************************************************/
    public void LoadFormulaData(ResObj res)
    {
        // Per row: an ignored int, id, name and description (newlines removed), type, template id,
        // eight (key, value) pairs, and a uint rmb cost.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            ReadInt(bytes, ref readOffset);

            FormulaData data = new FormulaData();
            data._id = ReadInt(bytes, ref readOffset);
            data._name = ReadString(bytes, ref readOffset, true);
            data._describe = ReadString(bytes, ref readOffset, true);
            data._type = ReadInt(bytes, ref readOffset);
            data._templateId = ReadInt(bytes, ref readOffset);

            for (int j = 0; j < 8; j++)
            {
                int k = ReadInt(bytes, ref readOffset);
                int v = ReadInt(bytes, ref readOffset);

                if (k == 0 || v == 0)
                    continue;

                // Only pairs with both values non-zero are stored; a repeated key keeps the later
                // value.
                data._dataList[k] = v;
            }

            // The rmb cost comes after all eight pairs, so those pairs must be read in full first,
            // even the skipped ones.
            data._rmb = ReadUInt(bytes, ref readOffset);
            mapFormula[data._id] = data;
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Lookup by the formula's _id. Returns null before loading or when the id is unknown.
    /// </summary>
    public FormulaData GetFormulaData(int id)
    {
        if (mapFormula.Count == 0)
            return null;

        if (mapFormula.ContainsKey(id))
            return mapFormula[id];

        return null;
    }

    /********************************************加载Tower数据*************************************************/
    //炮塔信息
    public void LoadTowerData(ResObj res)
    {
        // Per row: an ignored int, template id, a ushort level, eleven property ints, five skill
        // ids, the upgrade gold, three (key, value) pairs, the upgrade rmb, and the upgrade time.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            ReadInt(bytes, ref readOffset);

            TowerData data = new TowerData();
            data._tempID = ReadInt(bytes, ref readOffset);
            data._Lvl = ReadUshort(bytes, ref readOffset);

            // The eleven property ints fill slots 3 to 8 and then 12 to 16, in that order. A value
            // of zero or below leaves its slot unset.
            int val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                data._propertyList[3] = val;

            val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                data._propertyList[4] = val;

            val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                data._propertyList[5] = val;

            val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                data._propertyList[6] = val;

            val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                data._propertyList[7] = val;

            val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                data._propertyList[8] = val;

            val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                data._propertyList[12] = val;

            val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                data._propertyList[13] = val;

            val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                data._propertyList[14] = val;

            val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                data._propertyList[15] = val;

            val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                data._propertyList[16] = val;

            // Five skill ids follow the properties, in a fixed order.
            data._skillID = ReadInt(bytes, ref readOffset);
            data._skillID1 = ReadInt(bytes, ref readOffset);
            data._skillID2 = ReadInt(bytes, ref readOffset);
            data._skillID3 = ReadInt(bytes, ref readOffset);
            data._skillID4 = ReadInt(bytes, ref readOffset);

            data._upgradeGameGold = ReadInt(bytes, ref readOffset);

            // Three (key, value) slots. Zero slots are skipped but still read.
            for (int j = 0; j < 3; j++)
            {
                int k = ReadInt(bytes, ref readOffset);
                int v = ReadInt(bytes, ref readOffset);

                if (k == 0 || v == 0)
                    continue;

                data._dataList[k] = v;
            }

            data._upgradeRMB = ReadInt(bytes, ref readOffset);
            data._upgradeTime = ReadInt(bytes, ref readOffset);

            // Template 1001 at level 3 is stored under "1001_3". A later row with the same pair
            // replaces the earlier one.
            string key = data._tempID + "_" + data._Lvl;
            mapTower[key] = data;
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Builds the same "tempID_level" key as the loader; an unknown pair returns null.
    /// </summary>
    public TowerData GetTowerData(int tempID, int lvl)
    {
        if (mapTower.Count == 0)
            return null;

        string key = tempID + "_" + lvl;
        if (mapTower.ContainsKey(key))
            return mapTower[key];

        return null;
    }

    //获取指定类型炮塔的最大等级
    public int GetTowerMaxLvl(int temp)
    {
        // Counts the stored rows for the template instead of reading their _Lvl values. The count
        // equals the top level when levels run 1, 2, 3 and so on without gaps; template 7 with
        // rows for levels 1 to 4 gives 4.
        int maxLvl = 0;

        if (mapTower.Count == 0)
            return maxLvl;

        foreach (KeyValuePair<string, TowerData> kvp in mapTower)
        {
            if (kvp.Value._tempID == temp)
                maxLvl += 1;
        }

        return maxLvl;
    }

    /********************************************加载Achievement数据*************************************************/
    
    public void LoadAchievementData(ResObj res)
    {
        // Per row: template id, points, award type, award id, designation id, award count, name,
        // description (newlines removed), and icon id.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            AchievementData adata = new AchievementData();

            adata.m_iTempId = ReadInt(bytes, ref readOffset);
            adata.m_iPoint = ReadInt(bytes, ref readOffset);
            adata.m_iAwardType = ReadInt(bytes, ref readOffset);
            adata.m_iAwardId = ReadInt(bytes, ref readOffset);
            adata.m_sAwardDesignationId = ReadInt(bytes, ref readOffset);
            adata.m_iAwardSum = ReadInt(bytes, ref readOffset);
            adata.m_sName = ReadString(bytes, ref readOffset);
            adata.m_sDes = ReadString(bytes, ref readOffset, true);
            adata.m_iIcoId = ReadInt(bytes, ref readOffset);

            // The check runs after the whole row has been read, so a skipped row still moves the
            // offset correctly.
            if (adata.m_sName == "abolition")
            {
                continue;
            }

            // Add throws if an id appears twice among the rows that are kept.
            achievementData_COMMON.Add(adata.m_iTempId, adata);
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Rows that were skipped during loading are absent here as well, so asking for one returns
    /// null.
    /// </summary>
    public AchievementData GetAchievementData(int id)
    {
        if (achievementData_COMMON.ContainsKey(id))
        {
            return achievementData_COMMON[id];
        }

        return null;
    }

    /// <summary>
    /// Returns a new list of ids in the dictionary's enumeration order; callers may change it
    /// freely.
    /// </summary>
    public List<int> GetAchievementList()
    {
        return new List<int>(achievementData_COMMON.Keys);
    }

    /********************************************加载MonsterMode数据*************************************************/
    public void LoadMonsterMode(ResObj res)
    {
        // Per row: mode, step and a count as ints, then a name and a description (newlines
        // removed).
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            MonsterModeData mmData = new MonsterModeData();
            
            mmData.m_iMode = ReadInt(bytes, ref readOffset);
            mmData.m_iStep = ReadInt(bytes, ref readOffset);
            mmData.m_iTTNum = ReadInt(bytes, ref readOffset);
            mmData.m_sName = ReadString(bytes, ref readOffset);
            mmData.m_sDes = ReadString(bytes, ref readOffset, true);

            monsterMode.Add(mmData);
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Always returns a new ArrayList, which is empty when the mode has no steps.
    /// </summary>
    public ArrayList GetMonsterModeList(int mode)
    {
        ArrayList list = new ArrayList();

        foreach (MonsterModeData data in monsterMode)
        {
            if (data.m_iMode == mode)
            {
                list.Add(data);
            }
        }

        return list;
    }

    /// <summary>
    /// Counts the matching rows without building a list.
    /// </summary>
    public int GetMonsterModeNum(int mode)
    {
        int num = 0;

        foreach (MonsterModeData data in monsterMode)
        {
            if (data.m_iMode == mode)
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// Mode and step must both match; the first matching row is returned.
    /// </summary>
    public MonsterModeData GetMonsterMode(int mode, int Step)
    {
        foreach (MonsterModeData data in monsterMode)
        {
            if (data.m_iMode == mode && data.m_iStep == Step)
            {
                return data;
            }
        }

        return null;
    }

    /********************************************读取武器经验表*************************************************/
    public void LoadWeaponExpData(ResObj res)
    {
        // Per row: an ignored int, weapon type, a ushort level, then three (item id, count) cost
        // pairs.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            WeaponExpData pData = new WeaponExpData();

            ReadInt(bytes, ref readOffset);
            int weaponType = ReadInt(bytes, ref readOffset);
            ushort lv = ReadUshort(bytes, ref readOffset);
            
            pData.CostItemId1 = ReadInt(bytes, ref readOffset);
            pData.CostItemNum1 = ReadInt(bytes, ref readOffset);
            pData.CostItemId2 = ReadInt(bytes, ref readOffset);
            pData.CostItemNum2 = ReadInt(bytes, ref readOffset);
            pData.CostItemId3 = ReadInt(bytes, ref readOffset);
            pData.CostItemNum3 = ReadInt(bytes, ref readOffset);
            
            // The key is built from the ushort level, and the getter takes a ushort too, so both
            // sides produce the same text.
            weaponExpData.Add(weaponType + "+" + lv, pData);
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Builds the "type+level" key twice, once for the check and once for the read. Returns null
    /// when the pair is missing.
    /// </summary>
    public WeaponExpData GetWeaponExpData(int weaponType, ushort lv)
    {
        if (weaponExpData.ContainsKey(weaponType + "+" + lv))
        {
            return weaponExpData[weaponType + "+" + lv];
        }

        return null;
    }
    
    /********************************************读取武器进阶表*************************************************/
    public void LoadWeaponAdvanceData(ResObj res)
    {
        // Per row: an ignored int, weapon type and level as ints, the required item id and count,
        // gold, then nine property ints.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            WeaponAdvanceData pData = new WeaponAdvanceData();
            ReadInt(bytes, ref readOffset);

            int weaponType = ReadInt(bytes, ref readOffset);
            int lv = ReadInt(bytes, ref readOffset);

            pData.m_iNeedItemID = ReadInt(bytes, ref readOffset);
            pData.m_iNeedItemNum = ReadInt(bytes, ref readOffset);
            pData.m_iNeedGold = ReadInt(bytes, ref readOffset);
            
            // The first property value is written to both slot 3 and slot 4.
            int val = ReadInt(bytes, ref readOffset);
            if (val > 0)
            {
                pData.m_propertyList[3] = val;
                pData.m_propertyList[4] = val;
            }
            
            val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                pData.m_propertyList[5] = val;

            val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                pData.m_propertyList[6] = val;

            val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                pData.m_propertyList[7] = val;

            val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                pData.m_propertyList[8] = val;

            val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                pData.m_propertyList[9] = val;

            val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                pData.m_propertyList[10] = val;

            val = ReadInt(bytes, ref readOffset);
            if (val > 0)
                pData.m_propertyList[11] = val;

            val = ReadInt(bytes, ref readOffset);
            // The last property value goes to slot 46. Values of zero or below leave their slots
            // unset.
            if (val > 0)
                pData.m_propertyList[46] = val;

            weaponAdvanceData.Add(weaponType + "+" + lv, pData);
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// The level here is an int, matching the int level used when the key was built.
    /// </summary>
    public WeaponAdvanceData GetWeaponAdvanceData(int weaponType, int lv)
    {
        if (weaponAdvanceData.ContainsKey(weaponType + "+" + lv))
        {
            return weaponAdvanceData[weaponType + "+" + lv];
        }

        return null;
    }

    /********************************************读取动作副本表*************************************************/
    public void LoadActionDuplicateData(ResObj res)
    {
        // Per row: map id, count, two uint bases, five byte-counted (key, value) lists in a fixed
        // order, and a description string.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            ActionDuplicateData pData = new ActionDuplicateData();

            pData.m_iMapID = ReadInt(bytes, ref readOffset);
            pData.m_iCount = ReadInt(bytes, ref readOffset);

            pData.m_uGoldBase = ReadUInt(bytes, ref readOffset);
            pData.m_uRmbBase = ReadUInt(bytes, ref readOffset);

            // Each list's count is one byte. Add throws if one list repeats a key, and the key is
            // read before the value.
            byte num = ReadByte(bytes, ref readOffset);
            for (int j = 0; j < num; j++)
            {
                pData.m_threeOrdinary.Add(ReadInt(bytes, ref readOffset), ReadInt(bytes, ref readOffset));
            }

            num = ReadByte(bytes, ref readOffset);
            for (int j = 0; j < num; j++)
            {
                pData.m_sevenOrdinary.Add(ReadInt(bytes, ref readOffset), ReadInt(bytes, ref readOffset));
            }

            num = ReadByte(bytes, ref readOffset);
            for (int j = 0; j < num; j++)
            {
                pData.m_elevenOrdinary.Add(ReadInt(bytes, ref readOffset), ReadInt(bytes, ref readOffset));
            }

            num = ReadByte(bytes, ref readOffset);
            for (int j = 0; j < num; j++)
            {
                pData.m_twoElite.Add(ReadInt(bytes, ref readOffset), ReadInt(bytes, ref readOffset));
            }

            num = ReadByte(bytes, ref readOffset);
            for (int j = 0; j < num; j++)
            {
                pData.m_boss.Add(ReadInt(bytes, ref readOffset), ReadInt(bytes, ref readOffset));
            }

            pData.desc = ReadString(bytes, ref readOffset);
            // Keyed by the map id read at the start of the row.
            actionDuplicateData.Add(pData.m_iMapID, pData);
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Returns null when the map id has no row.
    /// </summary>
    public ActionDuplicateData GetActionDuplicateData(int id)
    {
        if (actionDuplicateData.ContainsKey(id))
        {
            return actionDuplicateData[id];
        }

        return null;
    }

    /********************************************加载宝箱物品数据*************************************************/
    public void LoadTreasureData(ResObj res)
    {
        // Per row: seven ints, of which only template id, count and drop probability are stored,
        // with the type used for routing.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            STreasureData pData = new STreasureData();
             // m_iType, State and TimeLimit are read only to move the offset forward; they are not
             // stored.
             int m_iType = ReadInt(bytes, ref readOffset);
             pData.m_iTempID = ReadInt(bytes, ref readOffset);
             pData.m_iNum = ReadInt(bytes, ref readOffset);
             pData.m_dropProbability = ReadInt(bytes, ref readOffset);
             int type = ReadInt(bytes, ref readOffset);
             int State = ReadInt(bytes, ref readOffset);
             int TimeLimit = ReadInt(bytes, ref readOffset);
             // Rows of type 1 or below go to the gold list, and higher types to the rmb list.
             // Within each list the first row for a template id is kept and later ones are
             // dropped.
             if (type <= 1)
             {
                 bool isRep = false;
                 for (int j = 0; j < treasure_gold_Data.Count; j++)
                 {
                     if (treasure_gold_Data[j].m_iTempID == pData.m_iTempID)
                     {
                         isRep = true;
                         break;
                     }
                 }

                 if (!isRep)
                 {
                     treasure_gold_Data.Add(pData);
                 }
             }
             else
             {
                 bool isRep = false;
                 for (int j = 0; j < treasure_rmb_Data.Count; j++)
                 {
                     if (treasure_rmb_Data[j].m_iTempID == pData.m_iTempID)
                     {
                         isRep = true;
                         break;
                     }
                 }

                 if (!isRep)
                 {
                     treasure_rmb_Data.Add(pData);
                 }
             }
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Returns the public list itself, so callers share it with the cache.
    /// </summary>
    public List<STreasureData> GetTreasureGoldData()
    {
        return treasure_gold_Data;
    }

    public List<STreasureData> GetTreasureRmbData()
    {
        return treasure_rmb_Data;
    }

    /********************************************加载战斗力成长技能数据*************************************************/
    public void LoadFightGrowSkillData(ResObj res)
    {
        // Per row: key id, name, base and growth numbers, description, equip type, level, and item
        // id.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            FightPowerGrowSkill sGrowSkill = new FightPowerGrowSkill();
            sGrowSkill.m_iKeyID = ReadInt(bytes, ref readOffset);
            sGrowSkill.m_sName = ReadString(bytes, ref readOffset);
            sGrowSkill.m_baseNum = ReadInt(bytes, ref readOffset);
            sGrowSkill.m_growNum = ReadInt(bytes, ref readOffset);
            sGrowSkill.m_sDescription = ReadString(bytes, ref readOffset);
            sGrowSkill.equiptype = ReadInt(bytes, ref readOffset);
            sGrowSkill.m_lvl = ReadInt(bytes, ref readOffset);
            sGrowSkill.m_itemId = ReadInt(bytes, ref readOffset);
            fightGrowSillData[sGrowSkill.m_iKeyID] = sGrowSkill;
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Returns null when the id was not loaded.
    /// </summary>
    public FightPowerGrowSkill GetFightPowerGrowSkillData(int id)
    {
        return fightGrowSillData.ContainsKey(id) ? fightGrowSillData[id] : null;
    }

    /********************************************加载冰雪拳王表数据*************************************************/
    public void LoadBoxerMonsterData(ResObj res)
    {
        // Per row: id, NPC id and type, all four-byte ints.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            BoxerMonster boxerMonster = new BoxerMonster();

            boxerMonster.m_id = ReadInt(bytes, ref readOffset);
            boxerMonster.m_npcId = ReadInt(bytes, ref readOffset);
            boxerMonster.m_type = ReadInt(bytes, ref readOffset);
            boxerMonsterData[boxerMonster.m_id] = boxerMonster;
        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    public BoxerMonster GetBoxerMonsterData(int id)
    {
        return boxerMonsterData.ContainsKey(id) ? boxerMonsterData[id] : null;
    }

    /// <summary>
    /// Copies the values into a new list in dictionary order, so callers can change it without
    /// touching the cache.
    /// </summary>
    public List<BoxerMonster> GetBoxerMonsters()
    {
        return new List<BoxerMonster>(boxerMonsterData.Values);
    }

    /********************************************加载战场每日任务表数据*************************************************/
    public void LoadEveryDayTaskData(ResObj res) //战场每日任务
    {
        // Per row: task id, name, info, check count, three uint rewards, area, icon and map id.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            EveryDayTaskData everyDayTask = new EveryDayTaskData();

            everyDayTask.m_taskID = ReadInt(bytes, ref readOffset);
            everyDayTask.m_name = ReadString(bytes, ref readOffset);
            everyDayTask.m_info = ReadString(bytes, ref readOffset);
            everyDayTask.m_checkNum = ReadInt(bytes, ref readOffset);
            // The reward fields are unsigned, so they are read with ReadUInt rather than ReadInt.
            everyDayTask.m_rewardExp = ReadUInt(bytes, ref readOffset);
            everyDayTask.m_rewardRMB = ReadUInt(bytes, ref readOffset);
            everyDayTask.m_rewardGold = ReadUInt(bytes, ref readOffset);
            everyDayTask.m_area = ReadInt(bytes, ref readOffset);
            everyDayTask.m_icon = ReadInt(bytes, ref readOffset);
            everyDayTask.m_mapId = ReadInt(bytes, ref readOffset);

            everyDayTaskData[everyDayTask.m_taskID] = everyDayTask;

        }

        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    public EveryDayTaskData GetEveryDayTaskData(int id)
    {
        return everyDayTaskData.ContainsKey(id) ? everyDayTaskData[id] : null;
    }
    
    
    /// <summary>
    /// Ids of the tasks in the given area, in the dictionary's enumeration order, which is not
    /// sorted by id. Returns an empty list when the area has no tasks.
    /// </summary>
    public List<int> GetEveryDayTaskList(int areaID)
    {
        List<int> taskIDs = new List<int>();
        foreach (EveryDayTaskData data in everyDayTaskData.Values)
        {
            if (data.m_area == areaID)
            {
                taskIDs.Add(data.m_taskID);
            }
        }

        return taskIDs;
    }

    /// <summary>
    /// 获取所有每日任务列表
    /// </summary>
    public List<int> GetEveryDayTaskList()
    {
        // Every loaded task id, in the dictionary's enumeration order.
        List<int> taskIDs = new List<int>();
        foreach (EveryDayTaskData data in everyDayTaskData.Values)
        {
            taskIDs.Add(data.m_taskID);
        }
        return taskIDs;
    }

    /// <summary>
    /// 获取所有每日任务数量
    /// </summary>
    public int GetEveryDayTasjCount()
    {
        // The number of distinct task ids; rows that repeated an id were merged when the table
        // loaded.
        return everyDayTaskData.Count;
    }

    /********************************************加载公会数据加载*************************************************/
    public void LoadGuildLvlData(ResObj res)
    {
        byte[] bytes = res.GetBytes();
        int readOffset = 0;
        int len = ReadInt(bytes, ref readOffset);
        for (int i = 0; i < len; i++)
        {
            GuildLvlData tgld = new GuildLvlData();
            tgld.exp = ReadInt(bytes, ref readOffset);
            tgld.lvl = Readshort(bytes, ref readOffset);
            tgld.exp = ReadInt(bytes, ref readOffset);
            tgld.membersNum = ReadInt(bytes, ref readOffset);
            // Keyed by the short level. A later row with the same level replaces the earlier one.
            guildLvlData[tgld.lvl] = tgld;
        }
        GameGlobal.g_res.DelRes(res._name);
    }

    public GuildLvlData GetGuildLvlData(short lvl)
    {
        return guildLvlData.ContainsKey(lvl) ? guildLvlData[lvl] : null;
    }

    public void LoadGuildGiftData(ResObj res)
    {
        // Per row: template id, name, gold, a value int and an icon id.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;
        int len = ReadInt(bytes, ref readOffset);
        for (int i = 0; i < len; i++)
        {
            GuildGift tgg = new GuildGift();
            tgg.m_tmpId = ReadInt(bytes, ref readOffset);
            tgg.m_name = ReadString(bytes, ref readOffset);
            tgg.m_gold = ReadInt(bytes, ref readOffset);
            tgg.m_val = ReadInt(bytes, ref readOffset);
            tgg.m_icon = ReadInt(bytes, ref readOffset);
            guildGiftData[tgg.m_tmpId] = tgg;
        }
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Returns null when the template id is unknown.
    /// </summary>
    public GuildGift GetGuildGiftData(int tid)
    {
        return guildGiftData.ContainsKey(tid) ? guildGiftData[tid] : null;
    }

    public List<GuildGift> GetAllGuildGifts()
    {
        if (null == guildGiftData)
            return null;

        // Copies the gifts into a new list, so changes to it do not reach the cache.
        List<GuildGift> list = new List<GuildGift>();
        foreach (GuildGift data in guildGiftData.Values)
        {
            list.Add(data);
        }
        return list;
    }

    /********************************************加载公共副本表数据*************************************************/

    public void LoadPublicFubenData(ResObj res)
    {
        // Per row: template id, area name, five sub-map slots of varying length, then six
        // description strings.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            PublicFubenData data = new PublicFubenData();
            data.tmpId = ReadInt(bytes, ref readOffset);

            //瞬移点名称 
            data.areaName = ReadString(bytes, ref readOffset);

            // Becomes the first non-zero sub-map id among the five slots and is used as this row's
            // dictionary key. It stays 0 only when all five slots are 0.
            int tmpFirst = 0;

            //5个次级副本的信息
            for (int j = 0; j < 5; j++)
            {
                int secMapId = ReadInt(bytes, ref readOffset);

                if (tmpFirst == 0)
                    tmpFirst = secMapId;

                // A slot with id 0 or below has no name or boss data after it, so the length of a
                // row depends on how many slots are in use.
                if (secMapId > 0)
                {
                    PublicFubenDataMapData mapData = new PublicFubenDataMapData();
                    mapData.mapId = secMapId;
                    mapData.mapName = ReadString(bytes, ref readOffset);

                    int num = ReadInt(bytes, ref readOffset);
                    // A boss count of zero or less reads no bosses.
                    while (num-- > 0)
                    {

                        // The key is read first, then name and tili in initializer order. A
                        // repeated boss key keeps the later entry.
                        mapData.bossInfo[ReadInt(bytes, ref readOffset)] = new PublicFubenDataMapDataBossData()
                        {
                            name = ReadString(bytes, ref readOffset),
                            tili = ReadInt(bytes, ref readOffset),
                        };
                    }

                    data.mapInfo[mapData.mapId] = mapData;
                }
            }

            data.descr = ReadString(bytes, ref readOffset);
            data.descr2 = ReadString(bytes, ref readOffset);
            data.descr3 = ReadString(bytes, ref readOffset);
            data.descr4 = ReadString(bytes, ref readOffset);
            data.descr5 = ReadString(bytes, ref readOffset);
            data.descr6 = ReadString(bytes, ref readOffset);

            // When two rows share the same first sub-map id, the later one wins. A row whose slots
            // are all empty is stored under key 0.
            publicFubenData[tmpFirst] = data;
        }
        GameGlobal.g_res.DelRes(res._name);
    }

    public Dictionary<int, PublicFubenData> GetPublicFubenDataList()
    {
        return publicFubenData;
    }

    /// <summary>
    /// On a miss, writes a message to the Unity log and returns null.
    /// </summary>
    public PublicFubenData GetPublicFubenData(int firstMapID)
    {
        if (!publicFubenData.ContainsKey(firstMapID))
        {
            Debug.Log("获取公共副本数据传参错误！");
            return null;
        }
        return publicFubenData[firstMapID];
    }

    /********************************************加载游戏奖励提示表数据*************************************************/

    public void LoadGameRewardData(ResObj res)
    {
        // Per row: template id, type, a condition string, a description, a byte-counted item list,
        // and a per-day flag byte.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            GameReward data = new GameReward();
            data.tmpId = ReadInt(bytes, ref readOffset);
            data.type = ReadInt(bytes, ref readOffset);
            data.condition = ReadString(bytes, ref readOffset);
            data.descr = ReadString(bytes, ref readOffset);

            //物品
            byte num = ReadByte(bytes, ref readOffset);
            // Runs exactly num times. The byte wraps to 255 only after the final test, by which
            // point the loop has already ended.
            while (num-- > 0)
            {
                data.items[ReadInt(bytes, ref readOffset)] = ReadInt(bytes, ref readOffset);
            }

            // Only the value 1 marks the reward as per-day.
            data.perDay = ReadByte(bytes, ref readOffset) == 1 ? true : false;

            gameRewardData[data.tmpId] = data;
        }
        //销毁资源
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Scans all rewards and returns a new list of those of the given type. The list is empty when
    /// none match.
    /// </summary>
    public List<GameReward> GetGameRewardByType(GameDefine.EGAME_REWARD_TYPE type)
    {
        List<GameReward> list = new List<GameReward>();
        foreach (KeyValuePair<int, GameReward> kvp in gameRewardData)
        {
            if (kvp.Value.type == (int)type)
            {
                list.Add(kvp.Value);
            }
        }

        return list;
    }

    //某一类型是否有配置表
    public bool GetIsHaveRewardByType(GameDefine.EGAME_REWARD_TYPE type)
    {
        // Stops at the first reward of the given type, so it costs less than building the full
        // list just to test whether it is empty.
        foreach (KeyValuePair<int, GameReward> kvp in gameRewardData)
        {
            if (kvp.Value.type == (int)type)
            {
                return true;
            }
        }

        return false;
    }

    /********************************************加载排行榜表数据*************************************************/

    public void LoadRankingData(ResObj res)
    {
        // Per row: rank, four uint amounts, then exactly five (key, value) item pairs.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;

        int len = ReadInt(bytes, ref readOffset);

        for (int i = 0; i < len; i++)
        {
            RankingData data = new RankingData();

            data.rank = ReadInt(bytes, ref readOffset);

            data.gameMoney = ReadUInt(bytes, ref readOffset);
            data.gold = ReadUInt(bytes, ref readOffset);
            data.TTBean = ReadUInt(bytes, ref readOffset);
            data.rongyudian = ReadUInt(bytes, ref readOffset);

            // All five pairs are always stored, without the zero filtering other tables use, so a
            // (0, 0) slot puts key 0 into items. A repeated key keeps the last value.
            for (int j = 0; j < 5; j++)
            {
                data.items[ReadInt(bytes, ref readOffset)] = ReadInt(bytes, ref readOffset);
            }

            rankingData[data.rank] = data;
        }
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Returns the cache dictionary itself, not a copy.
    /// </summary>
    public Dictionary<int, RankingData> GetRankingDataList()
    {
        return rankingData;
    }

    /********************************************加载世纪数据*************************************************/

    public void LoadShijiData(ResObj res)
    {
        // Per row: id, name, item id, item count and icon id. Add throws on a repeated id.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;
        int len = ReadInt(bytes, ref readOffset);
        for (int i = 0; i < len; i++)
        {
            Shiji data = new Shiji();
            data.m_iId = ReadInt(bytes, ref readOffset);
            data.m_sName = ReadString(bytes, ref readOffset);
            data.m_iItemId = ReadInt(bytes, ref readOffset);
            data.m_iItemNum = ReadInt(bytes, ref readOffset);
            data.m_iIconID = ReadInt(bytes, ref readOffset);
            shijiData.Add(data.m_iId, data);
        }
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public Shiji GetShijiData(int id)
    {
        return shijiData.ContainsKey(id) ? shijiData[id] : null;
    }

    /********************************************加载世纪子数据*************************************************/
    public void LoadShijiSubData(ResObj res)
    {
        // Per row: id, parent id, name and content. Add throws on a repeated id.
        byte[] bytes = res.GetBytes();
        int readOffset = 0;
        int len = ReadInt(bytes, ref readOffset);
        for (int i = 0; i < len; i++)
        {
            ShijiSub data = new ShijiSub();
            data.m_iId = ReadInt(bytes, ref readOffset);
            data.m_iMainId = ReadInt(bytes, ref readOffset);
            data.m_sName = ReadString(bytes, ref readOffset);
            data.m_sContent = ReadString(bytes, ref readOffset);
            shijiSubData.Add(data.m_iId, data);
        }
        GameGlobal.g_res.DelRes(res._name);
    }

    /// <summary>
    /// Returns null for an unknown sub-entry id.
    /// </summary>
    public ShijiSub GetShijiSubData(int id)
    {
        return shijiSubData.ContainsKey(id) ? shijiSubData[id] : null;
    }

    /// <summary>
    /// Collects every sub-entry whose parent id matches, in dictionary order. Returns an empty list
    /// when none match.
    /// </summary>
    public List<ShijiSub> GetShijiSubList(int mainID)
    {
        List<ShijiSub> list = new List<ShijiSub>();
        foreach (ShijiSub data in shijiSubData.Values)
        {
            if (data.m_iMainId == mainID)
            {
                list.Add(data);
            }
        }

        return list;
    }
}
