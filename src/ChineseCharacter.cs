/*
 * Supplies the display text for UI labels, tips and descriptions through static methods that keep
 * no state. Most methods pass one fixed integer key to DataManager.Inst().GetSystemTextByKey. A
 * few ask PingyingToChinese for text by a pinyin key, or return Chinese literals written in the
 * code. Selector methods use a switch to turn an int or enum into a key, and return an empty
 * string for values they do not map. A handful build text by joining lookups with numbers, by
 * filling a template with string.Format, or by wrapping parts in Unity rich-text color tags. Each
 * call goes back to the DataManager singleton instead of caching a result.
 */
using UnityEngine;

/// <summary>
/// Declares no fields or constructors, so callers reach every method through the class name. The
/// key numbers inside the methods are the link to the system text table: changing a number changes
/// which entry that label reads, for every caller at once.
/// </summary>
public class ChineseCharacter
{   
    /// <summary>余额不足</summary>
    static public string NoRMB()
    {
        // Returns whatever GetSystemTextByKey gives for this key. Nothing here checks for null or
        // supplies a fallback, so an entry missing from the table shows up as whatever DataManager
        // returns for it.
        return DataManager.Inst().GetSystemTextByKey( 692 );
    }

    /// <summary>游戏币不足</summary>
    static public string NoGameMoney()
    {
        return DataManager.Inst().GetSystemTextByKey( 871 );
    }

    /// <summary>TT豆不足</summary>
    static public string NoTT()
    {
        // The shortage messages for game money, TT beans and honor points use the consecutive keys
        // 871, 872 and 873. The balance message above uses the separate key 692.
        return DataManager.Inst().GetSystemTextByKey( 872 );
    }

    /// <summary>荣誉点不足</summary>
    static public string NoRongyudian()
    {
        return DataManager.Inst().GetSystemTextByKey(873);
    }

    /// <summary>添加金币文字</summary>
    static public string GetGlod()
    {
        // One of three getters (gold, game money, TT) that pass a Chinese literal as a second
        // argument along with the key. The description getters pass the key alone. How that second
        // argument is used is decided inside DataManager, not here.
        return DataManager.Inst().GetSystemTextByKey( 185 , "金币");
    }

    /// <summary>添加金币描述</summary>
    static public string GetGlodDescription()
    {
        // Each currency has a label getter and a separate description getter, each with its own
        // key: gold 185 and 218, game money 186 and 219, TT 220 and 221. A new currency needs both
        // getters if both panels show it.
        return DataManager.Inst().GetSystemTextByKey( 218 );    
    }

    /// <summary>获取游戏纸币显示文字</summary>
    static public string GetGameMoney()
    {
        return DataManager.Inst().GetSystemTextByKey(186, "纸币");
    }

    /// <summary>获取游戏纸币显示文字</summary>
    static public string GetGameMoneyDescription()
    {
        return DataManager.Inst().GetSystemTextByKey( 219 );
    }

    /// <summary>TT豆文字</summary>
    static public string GetTT()
    {
        return DataManager.Inst().GetSystemTextByKey( 220, "TT豆");
    }

    /// <summary>TT豆描述</summary>
    static public string GetTTDescription()
    {
        return DataManager.Inst().GetSystemTextByKey( 221 );
    }

    /// <summary>添加荣誉点文字</summary>
    static public string GetRongyudian()
    {
        // Honor points take label key 874 and description key 985, which lie far apart, unlike the
        // paired gold and game-money keys.
        return DataManager.Inst().GetSystemTextByKey(874);
    }

    /// <summary>添加荣誉点描述</summary>
    static public string GetRongyudianDescription()
    {
        return DataManager.Inst().GetSystemTextByKey(985);
    }

    /// <summary>扫荡卡描述</summary>
    static public string GetSweepCard()
    {
        // The sweep card and transfer card each take a name key and a description key in one run:
        // sweep 225 and 226, transfer 227 and 228. This holds even though the summaries above the
        // name getters read as descriptions.
        return DataManager.Inst().GetSystemTextByKey( 225 );
    }

    /// <summary>扫荡卡描述</summary>
    static public string GetSweepCardDescription()
    {
        return DataManager.Inst().GetSystemTextByKey( 226 );
    }

    /// <summary>传送卡描述</summary>
    static public string GetConveyCard()
    {
        return DataManager.Inst().GetSystemTextByKey( 227 );
    }

    /// <summary>传送卡描述</summary>
    static public string GetConveyCardDescription()
    {
        return DataManager.Inst().GetSystemTextByKey( 228 );
    }

    /// <summary>体力文字</summary>
    static public string GetTili()
    {
        // No description partner for this key exists in this class; only the label text is
        // offered.
        return DataManager.Inst().GetSystemTextByKey( 332 );
    }



    /// <summary> 获取公会勋章货币描述 </summary>
    static public string GetGuildMedal()
    {
        // The guild medal label and its description take the unrelated keys 1161 and 1237.
        return DataManager.Inst().GetSystemTextByKey( 1161 );
    }

    /// <summary> 获取公会勋章获取描述 </summary>
    static public string GetGuildMedalDescription()
    {
        return DataManager.Inst().GetSystemTextByKey( 1237 );
    }

    /// <summary> 根据类型获取货币  </summary>
    static public string GetCurrencyByType( int type )
    {
        // Types 0, 1 and 2 are looked up by pinyin key in PingyingToChinese's mathematical-string
        // table, not by number. Any other type, including negative values, returns an empty
        // string, so a caller that shows the result beside an amount shows the bare amount.
        switch( type )
        {
            case 0:
                return PingyingToChinese.GetMathematicalStr( "yuan" );
            case 1:
                return PingyingToChinese.GetMathematicalStr( "meiyuan" );
            case 2:
                return PingyingToChinese.GetMathematicalStr( "hanyuan" );
            default:
                return "";
        }
    }

    /////////////称号界面字符串

    /// <summary>获取称号标题</summary>
    static public string GetAchievementTitle()
    {
        // The title screen strings use keys 875 to 878 in order: title, change, done, not done.
        // The reward text below comes from the unrelated key 222.
        return DataManager.Inst().GetSystemTextByKey(875);
    }

    /// <summary>获取更改称号</summary>
    static public string GetChangeAppellationText()
    {
        return DataManager.Inst().GetSystemTextByKey( 876 );   
    }

    /// <summary>获取完成字符</summary>
    static public string GetDoneText()
    {
        return DataManager.Inst().GetSystemTextByKey( 877 );     
    }

    /// <summary>获取未完成</summary>
    static public string GetUnDoneText()
    {
        return DataManager.Inst().GetSystemTextByKey(878);     
    }

    /// <summary>获取成就奖励</summary>
    static public string GetAchievementReward()
    {
        return DataManager.Inst().GetSystemTextByKey( 222 );     
    }

    /// <summary>
    /// Mixes two text sources. An id of 0 reads numbered key 466, while an id of 1 reads a pinyin
    /// UI key through PingyingToChinese. Any other id returns an empty string, so a caller needs no
    /// range check before calling.
    /// </summary>
    static public string GetDesignationByID( int id )
    {
        switch( id )
        {
            case 0:
                return DataManager.Inst().GetSystemTextByKey( 466 );
            case 1:
                return PingyingToChinese.GetUiText( "xingcunzhe" );
            default:
                return "";
        }
    }


    /// <summary> 获取积分标题 </summary>
    static public string GetPointTitle()
    {
        // The points title reads key 313, while the points explanation below reads 879. The two
        // are not neighbours in the table.
        return DataManager.Inst().GetSystemTextByKey( 313 );
    }

    /// <summary> 获取积分说明 </summary>
    static public string GetPointInfo()
    {
        return DataManager.Inst().GetSystemTextByKey( 879 );
    }


    /// <summary>
    /// With keys 881 and 882 below, this forms a run of three consecutive keys (880–882) for the
    /// daily panel: title, level too low, and nothing available.
    /// </summary>
    static public string GetDayTitle()
    {
        return DataManager.Inst().GetSystemTextByKey(880);
    }

    /// <summary> 每日必做等级不足 </summary>
    static public string GetEveryDayLVDeficiency()
    {
        return DataManager.Inst().GetSystemTextByKey( 881 );
    }

    /// <summary> 暂时没有 </summary>
    static public string GetEveryDayNull()
    {
        return DataManager.Inst().GetSystemTextByKey( 882 );
    }

    // 获取说明
    public static string GetHomeHelpExplainTitle()
    {
        // The help title uses key 224. The help body below starts one key lower, at 223, so title
        // and body are not in ascending order.
        return DataManager.Inst().GetSystemTextByKey( 224 );
    }

    // 获取说明
    public static string GetHomeHelpExplain()
    {
        // Joins two entries end to end with no separator. Any space or line break between them
        // must already be in the stored texts. For example, entry 223 "A" and entry 815 "B" give
        // "AB".
        return DataManager.Inst().GetSystemTextByKey( 223 ) + DataManager.Inst().GetSystemTextByKey( 815 );
    }

    // 获取农民工名称
    public static string GetFarmerJob( int type )
    {
        // Unlike most getters, this returns Chinese literals written in the code rather than table
        // entries, so these names do not come from the system text table. Codes 0, 1 and 2 stand
        // for the same job in this method and in the three farmer log methods below. Any other
        // code gives an empty string.
        switch( type )
        {
            case 0:
                return "采矿工";
            case 1:
                return "伐木工";
            case 2:
                return "猎人";
            default:
                return "";
        }
    }

    // 获取农民工日志描述 -- 上工后日志显示的描述
    public static string GetFarmerLogDescribe( int type )
    {
        // Same codes as GetFarmerJob: 0 is mining, 1 logging, 2 hunting. The in-progress text is
        // hard-coded, so changing it means editing here rather than in the text table.
        switch( type )
        {
            case 0:
                return "正在挖矿中";
            case 1:
                return "正在伐木中";
            case 2:
                return "正在狩猎中";
            default:
                return "";
        }
    }

    // 获取农民工日志描述 -- 开始工作 开始生产
    public static string GetFarmerStartDescribe( int type )
    {
        // Start-of-work text for the same three codes. Unknown codes return an empty string, which
        // a log line would show as a blank entry.
        switch( type )
        {
            case 0:
                return "开始挖矿";
            case 1:
                return "开始伐木";
            case 2:
                return "开始狩猎";
            default:
                return "";
        }
    }

    // 获取农民工日志描述 -- 结束生产
    public static string GetFarmerEndDescribe( int type )
    {
        // Completion text for the same codes. A fourth job needs a case in all four farmer methods
        // to stay consistent.
        switch( type )
        {
            case 0:
                return "完成挖矿";
            case 1:
                return "完成伐木";
            case 2:
                return "完成狩猎";
            default:
                return "";
        }
    }

    /// <summary> 获取 简易 / 标准 / 完全 模式字符串 </summary>
    public static string GetHomeFightMode( int mode )
    {
        // Modes count from 1, not 0: 1 reads 828, 2 reads 883 and 3 reads 884. A mode of 0, or any
        // other value, returns an empty string. GetFubenMode further down counts from 0, so the
        // two take different numbering.
        switch( mode )
        {
            case 1:
                return DataManager.Inst().GetSystemTextByKey( 828 );
            case 2:
                return DataManager.Inst().GetSystemTextByKey( 883 );
            case 3:
                return DataManager.Inst().GetSystemTextByKey( 884 );
            default:
                return "";
        }

    }

    /// <summary> 获取 庄园_成熟作物时发生飘字信息 </summary>
    public static string PlantRipe()
    {
        // Key 885 is read fresh on every call, so a caller can use it each time a crop ripens
        // without holding a copy.
        return DataManager.Inst().GetSystemTextByKey( 885 );
    }

    // 获取建造
    public static string GetBuildTile()
    {
        // The build panel strings use keys 437, 438 and 439 in order: title, build time, unlock
        // condition.
        return DataManager.Inst().GetSystemTextByKey( 437 );
    }

    // 获取建造时间
    public static string GetBuildTime()
    {
        return DataManager.Inst().GetSystemTextByKey( 438 );
    }

    // 获取建造解锁条件
    public static string GetBuildCondition()
    {
        return DataManager.Inst().GetSystemTextByKey( 439 );
    }

    // 获取种植
    public static string GetPlantTitle()
    {
        // The planting panel repeats the build panel's layout with keys 442, 443 and 444 for
        // title, ripening time and harvest.
        return DataManager.Inst().GetSystemTextByKey( 442 );
    }

    // 获取种植成熟时间
    public static string GetPlantTime()
    {
        return DataManager.Inst().GetSystemTextByKey( 443 );
    }

    // 获取种植收取
    public static string GetPlantReceive()
    {
        return DataManager.Inst().GetSystemTextByKey( 444 );
    }

    // 获取在背包中没有种子
    public static string GetNoSeed()
    {
        // Key 446 sits just after the planting run, and key 445 is not used by this class.
        return DataManager.Inst().GetSystemTextByKey( 446 );
    }

    // 获取 是否拔起农作物
    public static string GetSureRootOutPlant()
    {
        // The two uproot confirmations use adjacent keys: 467 for a crop and 468 for a watch
        // tower.
        return DataManager.Inst().GetSystemTextByKey( 467 );
    }

    // 获取 是否拔起哨塔
    public static string GetSureRootOutTower()
    {
        return DataManager.Inst().GetSystemTextByKey( 468 );
    }
    // 获取雇佣工人方式
    public static string GetHireMethod()
    {
        // The hiring strings are spread over 614, 615 and 617. They appear in the file as 614,
        // 617, 615, so the order in the file does not follow the key order.
        return DataManager.Inst().GetSystemTextByKey(614);
    }

    // 请选择雇佣方式
    public static string GetHireMethodPlease()
    {
        return DataManager.Inst().GetSystemTextByKey(617);
    }

    // 获取雇佣工资
    public static string GetHirePay()
    {
        return DataManager.Inst().GetSystemTextByKey(615);
    }

    // 获取剩余番数
    public static string GetHomePliesNum( int num )
    {
        // Appends a colon, a space and the number to entry 886. With num 3 the result is the entry
        // text followed by ": 3". A negative num keeps its minus sign.
        return DataManager.Inst().GetSystemTextByKey( 886 ) + ": " + num;
    }

    /// <summary> 获取角色UI文字 </summary>
    public static string GetRole()
    {
        // Key 362 is the role label, and the neighbouring key 363 is read by
        // GetPropertyStrengthen.
        return DataManager.Inst().GetSystemTextByKey( 362 );
    }

    //获取属性文字
    public static string GetAttributeString( int type , bool isGetAbbreviate = false )
    {
        // When isGetAbbreviate is true, the whole long-name mapping is skipped and
        // PingyingToChinese supplies the short form for the raw int. The switch below runs only
        // for full names.
        if( isGetAbbreviate )
        {
            return PingyingToChinese.GetAttributeAbbreviateString( type );
        }

        // Casting an int to the enum does not check that the value is a defined member. An unknown
        // number falls through to the default case and yields an empty string.
        GameDefine.EATTRIBUTE_TYPE e = (GameDefine.EATTRIBUTE_TYPE)type;

        // On every path that breaks out of the switch, key has already been given a nonzero value.
        // The paths that leave it at 0 all return early, so the final lookup never receives 0.
        int key = 0;
        switch( e )
        {
            // 攻击
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ATTACK:
                key = 122;
                break;

            // 防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_DEFENSE:
                key = 124;
                break;

            // 能量
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ENERGY:
                // ATTRIBUTE_ENERGY takes key 125, while ATTRIBUTE_MP further down takes 160. They
                // are separate enum members with separate keys, even though their comments match.
                key = 125;
                break;

            // 最小伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MIN_DAMAGE:
                // Minimum damage is the only combat stat here whose name comes from a
                // PingyingToChinese pinyin key. It returns directly and skips the shared lookup at
                // the end. GetAttrbuteExplainString uses numbered key 236 for the same attribute.
                return PingyingToChinese.GetUiText( "wuqigongji" );

            // 最大伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MAX_DAMAGE:
                key = 195;
                break;

            // 精度
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PRECISION:
                key = 196;
                break;

            // 怒气
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ANGER:
                key = 197;
                break;

            // 怒气增长比率
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ANGER_PER:
                // The combat stats attack, defense and energy use 122, 124 and 125, skipping 123.
                // Maximum damage, precision, anger, anger rate and element then run from 195 to
                // 199.
                key = 198;
                break;
            //属性强度
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELEMENT:
                key = 199;
                break;
            // 物理伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PHY_DAMAGE:
                // The elemental names follow a block layout. Damage runs from physical to electric
                // at 136–140, team damage 141–145, resistance 146–150 and team resistance 151–155.
                // This is why the team cases further down carry lower keys than the HP cases.
                key = 136;
                break;

            // 火焰伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRE_DAMAGE:
                key = 137;
                break;

            // 冰冻伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ICE_DAMAGE:
                key = 138;
                break;

            // 毒素伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_POISON_DAMAGE:
                key = 139;
                break;

            // 电击伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELECTRIC_DAMAGE:
                key = 140;
                break;

            // 物理防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PHY_RESISTANCE:
                key = 146;
                break;

            // 火焰防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRE_RESISTANCE:
                key = 147;
                break;

            // 冰冻防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ICE_RESISTANCE:
                key = 148;
                break;

            // 毒素防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_POISON_RESISTANCE:
                key = 149;
                break;

            // 电击防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELECTRIC_RESISTANCE:
                key = 150;
                break;

            // 生命
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_HP:
                // HP value and recovery take 156 and 157, MP 160 and 161, and first aid 164. The
                // team versions fill the gaps: team HP 158–159, team MP 162–163, team first aid
                // 165.
                key = 156;
                break;

            // 生命恢复
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_HP_RECOVERY:
                key = 157;
                break;
            // 能量
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MP:
                key = 160;
                break;

            // 能量恢复
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MP_RECOVERY:
                key = 161;
                break;

            // 急救
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRST_AID:
                key = 164;
                break;
            // 团队物理伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_PHY_DAMAGE:
                // The team damage cases come after the personal HP and first-aid cases in the
                // switch, but their keys (141–145) come before them in the table. Order in a
                // switch does not affect the result.
                key = 141;
                break;

            // 团队火焰伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRE_DAMAGE:
                key = 142;
                break;

            // 团队冰冻伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ICE_DAMAGE:
                key = 143;
                break;

            // 团队毒素伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_POISON_DAMAGE:
                key = 144;
                break;

            // 团队电击伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ELECTRIC_DAMAGE:
                key = 145;
                break;

            // 团队物理防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_PHY_RESISTANCE:
                key = 151;
                break;

            // 团队火焰防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRE_RESISTANCE:
                key = 152;
                break;

            // 团队冰冻防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ICE_RESISTANCE:
                key = 153;
                break;

            // 团队毒素防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_POISON_RESISTANCE:
                key = 154;
                break;

            // 团队电击防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ELECTRIC_RESISTANCE:
                key = 155;
                break;

            // 团队生命
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_HP:
                key = 158;
                break;

            // 团队生命恢复
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_HP_RECOVERY:
                key = 159;
                break;

            // 团队能量
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_MP:
                key = 162;
                break;

            // 团队能量恢复
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_MP_RECOVERY:
                key = 163;
                break;

            // 团队急救
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRST_AID:
                key = 165;
                break;

            // 外交
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_DIPLOMACY:
                // Diplomacy, luck, vitality and knowledge take the consecutive keys 129 to 132.
                key = 129;
                break;

            // 运气
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_LUCKY:
                key = 130;
                break;

            // 活力
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_VITALITY:
                key = 131;
                break;

            // 知识
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_KNOWLEDGE:
                key = 132;
                break;
            // 转换
            case GameDefine.EATTRIBUTE_TYPE.ATTUIBUTE_CONVERSION:
                // The three ATTUIBUTE_ members are spelled as the enum declares them. Their name
                // keys 356–358 follow right after the weapon panel keys 350–355.
                key = 356;
                break;
            // 融合
            case GameDefine.EATTRIBUTE_TYPE.ATTUIBUTE_FUSION:
                key = 357;
                break;
            // 穿透
            case GameDefine.EATTRIBUTE_TYPE.ATTUIBUTE_PENETRATE:
                key = 358;
                break;
            //武器专精
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MASTERY:
                // Weapon mastery, like minimum damage, returns a pinyin UI key directly instead of
                // going through the numbered key table.
                return PingyingToChinese.GetUiText( "wuqizhuanjing" );
            default:
                return "";

        }


        // The single exit for every table-backed attribute. For example, ATTRIBUTE_FIRE_DAMAGE
        // sets key 137, breaks, and arrives here to return entry 137.
        return DataManager.Inst().GetSystemTextByKey( key );
    }

    /// <summary> 获取属性描述 </summary>
    public static string GetPropertyOverviewString( CProperty.EPropertyOverview type, bool isGetAbbreviate = false )
    {
        // Hands off to GetPropertyOverviewAbbreviateString, which may call back into this method
        // with the flag left false when no short form exists. Because that call leaves the flag
        // false, the two methods cannot keep calling each other without end.
        if( isGetAbbreviate )
        {
            return GetPropertyOverviewAbbreviateString( type );
        }


        // Seven of the nine listed overview types read PingyingToChinese tip strings. Weapon level
        // and weapon grade instead reuse GetWeaponLevelString and GetWeaponPhaseString (keys 350
        // and 352), so this overview and the weapon panel show the same words.
        switch( type )
        {
            case CProperty.EPropertyOverview.TotalHP:
                return PingyingToChinese.GetTipsStr( "shengmingzongzhi" );
            case CProperty.EPropertyOverview.HPReply:
                return PingyingToChinese.GetTipsStr( "meimiaohuifuHP" );
            case CProperty.EPropertyOverview.TotalMP:
                return PingyingToChinese.GetTipsStr( "nengliangzongzhi" );
            case CProperty.EPropertyOverview.MPReply:
                return PingyingToChinese.GetTipsStr( "meimiaohuifuMP" );
            case CProperty.EPropertyOverview.WeaponLevel:
                return GetWeaponLevelString();
            case CProperty.EPropertyOverview.WeaponGrade:
                return GetWeaponPhaseString();
            case CProperty.EPropertyOverview.AttackTendency:
                return PingyingToChinese.GetTipsStr( "gongjiqingxiang" );
            case CProperty.EPropertyOverview.DefensiveCapability:
                return PingyingToChinese.GetTipsStr( "fangyunengli" );
            case CProperty.EPropertyOverview.FirstAid:
                return PingyingToChinese.GetTipsStr( "jijiuzhiliao" );

        }

        // Every listed case returns inside the switch, so only values the switch does not list
        // ever reach this empty result. That is why the switch needs no default label.
        return "";
    }


    /// <summary> 获取属性描述 -- 缩写字母信息 </summary>
    public static string GetPropertyOverviewAbbreviateString( CProperty.EPropertyOverview type )
    {
        // Asks PingyingToChinese for the short form first. An empty result is taken to mean that
        // no short form is defined for this type.
        string abbreviate = PingyingToChinese.GetPropertyOverviewAbbreviateString( type );

        if( abbreviate.Length > 0 )
        {
            return abbreviate;
        }

        // Falls back to the full name, called without the abbreviation flag so control cannot come
        // back here. A type with no short form therefore shows its long name rather than an empty
        // label.
        return GetPropertyOverviewString( type );
    }

    /// <summary> 获取属性描述 </summary>
    public static string GetPropertyOverviewExplainString( CProperty.EPropertyOverview type )
    {
        // Follows GetPropertyOverviewString case for case, using the description form of each tip
        // key, and weapon level and grade use keys 351 and 353. An overview type added to only one
        // of the two switches gets a name without a description, or the reverse.
        switch( type )
        {
            case CProperty.EPropertyOverview.TotalHP:
                return PingyingToChinese.GetTipsStr( "shengmingzongzhimiaosu" );
            case CProperty.EPropertyOverview.HPReply:
                return PingyingToChinese.GetTipsStr( "meimiaohuifuHPmiaoshu" );
            case CProperty.EPropertyOverview.TotalMP:
                return PingyingToChinese.GetTipsStr( "nengliangzongzhimiaoshu" );
            case CProperty.EPropertyOverview.MPReply:
                return PingyingToChinese.GetTipsStr( "meimiaohuifuMPmiaoshu" );
            case CProperty.EPropertyOverview.WeaponLevel:
                return GetWeaponLevelExplainString();
            case CProperty.EPropertyOverview.WeaponGrade:
                return GetWeaponPhaseExplainString();
            case CProperty.EPropertyOverview.AttackTendency:
                return PingyingToChinese.GetTipsStr( "gongjiqingxiangmiaoshu" );
            case CProperty.EPropertyOverview.DefensiveCapability:
                return PingyingToChinese.GetTipsStr( "fangyunenglimiaoshu" );
            case CProperty.EPropertyOverview.FirstAid:
                return PingyingToChinese.GetTipsStr( "jijiuzhiliaomiaoshu" );

        }

        return "";
    }

    /// <summary> 获取属性描述 </summary>
    public static string GetAttrbuteExplainString( int type )
    {
        // Runs in parallel with GetAttributeString but selects description keys, and it has no
        // abbreviated mode. An attribute added only to GetAttributeString gets a name, but this
        // method returns an empty description for it.
        GameDefine.EATTRIBUTE_TYPE e = (GameDefine.EATTRIBUTE_TYPE)type;

        int key = 0;
        switch( e )
        {
            // 攻击攻击属性，对持有者攻击力的增益效果。
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ATTACK:
                // The description keys for attack through element run as one unbroken block, 233
                // to 241. This differs from the name keys, which skip 123 and jump from 125 to
                // 195.
                key = 233;
                break;

            // 防御防御属性，对持有者防御力的增益效果。
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_DEFENSE:
                key = 234;
                break;

            // 能量能量属性，对持有者能量力的增益效果。
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ENERGY:
                key = 235;
                break;

            // 最小伤害最小伤害属性，对持有者角色最小伤害的增益效果。
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MIN_DAMAGE:
                key = 236;
                break;

            // 最大伤害属性，对持有者角色最大伤害的增益效果。
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MAX_DAMAGE:
                key = 237;
                break;

            // 精度精度属性，对持有者角色精度值的增益效果。
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PRECISION:
                key = 238;
                break;

            // 怒气怒气属性，对持有者怒气的增益效果。
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ANGER:
                key = 239;
                break;

            // 怒气增长比率怒气增长比率属性，对持有者怒气增长效率的增益效果。
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ANGER_PER:
                key = 240;
                break;
            // 属性强度属性，对持有者属性强度的增益效果。
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELEMENT:
                key = 241;
                break;
            // 物理伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PHY_DAMAGE:
                // The elemental descriptions use the same block layout as the names, shifted up by
                // 106. Damage is 242–246, team damage 247–251, resistance 252–256 and team
                // resistance 257–261.
                key = 242;
                break;

            // 火焰伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRE_DAMAGE:
                key = 243;
                break;

            // 冰冻伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ICE_DAMAGE:
                key = 244;
                break;

            // 毒素伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_POISON_DAMAGE:
                key = 245;
                break;

            // 电击伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELECTRIC_DAMAGE:
                key = 246;
                break;

            // 物理防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PHY_RESISTANCE:
                key = 252;
                break;

            // 火焰防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRE_RESISTANCE:
                key = 253;
                break;

            // 冰冻防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ICE_RESISTANCE:
                key = 254;
                break;

            // 毒素防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_POISON_RESISTANCE:
                key = 255;
                break;

            // 电击防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELECTRIC_RESISTANCE:
                key = 256;
                break;

            // 生命
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_HP:
                // Unlike the names, the description keys keep personal and team stats apart. HP
                // 262–263, MP 264–265 and first aid 266 come first; then team HP 267–268, team MP
                // 269–270 and team first aid 271.
                key = 262;
                break;

            // 生命恢复
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_HP_RECOVERY:
                key = 263;
                break;
            // 能量
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MP:
                key = 264;
                break;

            // 能量恢复
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MP_RECOVERY:
                key = 265;
                break;

            // 急救
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRST_AID:
                key = 266;
                break;
            // 团队物理伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_PHY_DAMAGE:
                key = 247;
                break;

            // 团队火焰伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRE_DAMAGE:
                key = 248;
                break;

            // 团队冰冻伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ICE_DAMAGE:
                key = 249;
                break;

            // 团队毒素伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_POISON_DAMAGE:
                key = 250;
                break;

            // 团队电击伤害
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ELECTRIC_DAMAGE:
                key = 251;
                break;

            // 团队物理防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_PHY_RESISTANCE:
                key = 257;
                break;

            // 团队火焰防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRE_RESISTANCE:
                key = 258;
                break;

            // 团队冰冻防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ICE_RESISTANCE:
                key = 259;
                break;

            // 团队毒素防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_POISON_RESISTANCE:
                key = 260;
                break;

            // 团队电击防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ELECTRIC_RESISTANCE:
                key = 261;
                break;

            // 团队生命
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_HP:
                key = 267;
                break;

            // 团队生命恢复
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_HP_RECOVERY:
                key = 268;
                break;

            // 团队能量
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_MP:
                key = 269;
                break;

            // 团队能量恢复
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_MP_RECOVERY:
                key = 270;
                break;

            // 团队急救
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRST_AID:
                key = 271;
                break;

            // 外交
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_DIPLOMACY:
                // Diplomacy, luck, vitality and knowledge continue the same run at 272 to 275.
                key = 272;
                break;

            // 运气
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_LUCKY:
                key = 273;
                break;

            // 活力
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_VITALITY:
                key = 274;
                break;

            // 知识
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_KNOWLEDGE:
                key = 275;
                break;
            // 转换
            case GameDefine.EATTRIBUTE_TYPE.ATTUIBUTE_CONVERSION:
                // The three ATTUIBUTE_ descriptions use 661–663, far from their name keys 356–358.
                // Changing one set does not move the other.
                key = 661;
                break;
            // 融合
            case GameDefine.EATTRIBUTE_TYPE.ATTUIBUTE_FUSION:
                key = 662;
                break;
            // 穿透
            case GameDefine.EATTRIBUTE_TYPE.ATTUIBUTE_PENETRATE:
                key = 663;
                break;
            //武器专精
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MASTERY:
                // Weapon mastery reads numbered key 1483 here, while GetAttributeString reads it
                // from a pinyin key. Its name and its description therefore come from two
                // different sources.
                return DataManager.Inst().GetSystemTextByKey(1483);
            default:
                return "";

        }


        // For example, ATTRIBUTE_TEAM_HP sets key 267 and returns entry 267 from here. The default
        // case has already returned, so this lookup always receives a key the switch assigned.
        return DataManager.Inst().GetSystemTextByKey( key );
    }

    /// <summary> 获取防御属性文字 </summary>
    public static string GetAttrbuteDefenseString( int type )
    {

        // The result starts empty and stays empty for any type outside the five resistance cases.
        // Team resistances, and every attribute that is not a defense, return an empty string.
        string defenseText = "";

        GameDefine.EATTRIBUTE_TYPE e = (GameDefine.EATTRIBUTE_TYPE)type;

        switch( e )
        {
            // 物理防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PHY_RESISTANCE:
                // Reads PingyingToChinese tip strings rather than the numbered keys 146–150 that
                // GetAttributeString uses for the same resistances. The two methods take their
                // wording from separate sources.
                defenseText = PingyingToChinese.GetTipsStr( "wulifangyu" );
                break;

            // 火焰防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRE_RESISTANCE:
                defenseText = PingyingToChinese.GetTipsStr( "huoyanfangyu" );
                break;

            // 冰冻防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ICE_RESISTANCE:
                defenseText = PingyingToChinese.GetTipsStr( "bingdongfangyu" );
                break;

            // 毒素防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_POISON_RESISTANCE:
                defenseText = PingyingToChinese.GetTipsStr( "dusufangyu" );
                break;

            // 电击防御
            case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELECTRIC_RESISTANCE:
                defenseText = PingyingToChinese.GetTipsStr( "dianjifangyu" );
                break;

            default:
                break;
        }

        return defenseText;
    }

    /// <summary> "无" </summary>
    static public string GetNoBack()
    {
        return DataManager.Inst().GetSystemTextByKey( 361 );
    }

    /// <summary> 获取经验 </summary>
    static public string GetExp()
    {
        // Experience uses label key 365, and its explanation uses the unrelated key 795.
        return DataManager.Inst().GetSystemTextByKey( 365 );
    }

    /// <summary> 获取经验说明 </summary>
    static public string GetExplainExp()
    {
        return DataManager.Inst().GetSystemTextByKey( 795 );
    }

    /// <summary> 获取角色 职业 等级 描述 </summary>
    public static string GetRoleRankingString()
    {
        // The role panel pairs each label with an explanation on the next key: ranking 334/335,
        // experience 336/337, available points 342/343, used points 344/345 and strengthen points
        // 346/347.
        return DataManager.Inst().GetSystemTextByKey( 334 );
    }

    /// <summary> 获取角色 职业 等级 描述说明 </summary>
    public static string GetRoleRankingExplainString()
    {
        return DataManager.Inst().GetSystemTextByKey( 335 );
    }

    /// <summary> 获取角色 经验</summary>
    public static string GetRoleExpString()
    {
        return DataManager.Inst().GetSystemTextByKey( 336 );
    }

    /// <summary> 获取角色 经验说明</summary>
    public static string GetRoleExpExplainString()
    {
        return DataManager.Inst().GetSystemTextByKey( 337 );
    }

    /// <summary> 获取角色 属性点 </summary>
    public static string GetRoleAvailablePointString()
    {
        return DataManager.Inst().GetSystemTextByKey( 342 );
    }

    /// <summary> 获取角色 属性点说明 </summary>
    public static string GetRoleAvailablePointExplainString()
    {
        return DataManager.Inst().GetSystemTextByKey( 343 );
    }

    /// <summary> 获取角色 已用属性点 </summary>
    public static string GetRoleUsePointString()
    {
        return DataManager.Inst().GetSystemTextByKey( 344 );
    }


    /// <summary> 获取角色 已用属性点说明 </summary>
    public static string GetRoleUsePointExplainString()
    {
        return DataManager.Inst().GetSystemTextByKey( 345 );
    }

    /// <summary> 获取角色 属性强化点 </summary>
    public static string GetRolePropertyStrngthenPointString()
    {
        return DataManager.Inst().GetSystemTextByKey( 346 );
    }

    /// <summary> 获取角色 属性强化点说明 </summary>
    public static string GetRolePropertyStrngthenExplainPointString()
    {
        return DataManager.Inst().GetSystemTextByKey( 347 );
    }

    /// <summary> 获取属性强化文字 </summary>
    public static string GetPropertyStrengthen()
    {
        return DataManager.Inst().GetSystemTextByKey( 363 );
    }

    /// <summary> 获取公会属性类型的标题 </summary>
    public static string GetGuildAttrTitle( GameDefine.EGUILD_ATTRIBUTE_TYPE type )
    {
        // A key_res of 0 marks a guild attribute type with no mapping. The check further down
        // turns it into an empty string before DataManager is called.
        int key_res = 0;

        switch( type )
        {
            case GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ATTACK:
                // The title keys are the odd numbers 1145, 1147 and 1149. Each type's explanation
                // in GetGuildAttrExplain takes the next number up.
                key_res = 1145;
                break;
            case GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_DEFENSE:
                key_res = 1147;
                break;
            case GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ENERGY:
                key_res = 1149;
                break;
            default:
                break;
        }

        // Guard that keeps an unmapped type from being looked up. For example, a value outside
        // attack, defense and energy leaves key_res at 0 and returns "" here.
        if( key_res == 0 )
        {
            return "";
        }

        return DataManager.Inst().GetSystemTextByKey( key_res );
    }

    /// <summary> 获取公会属性类型的解释 </summary>
    public static string GetGuildAttrExplain( GameDefine.EGUILD_ATTRIBUTE_TYPE type )
    {
        // Uses the same 0-means-unmapped rule as GetGuildAttrTitle, with the even keys 1146, 1148
        // and 1150.
        int key_res = 0;

        switch( type )
        {
            case GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ATTACK:
                key_res = 1146;
                break;
            case GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_DEFENSE:
                key_res = 1148;
                break;
            case GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ENERGY:
                key_res = 1150;
                break;
            default:
                break;
        }

        if( key_res == 0 )
        {
            return "";
        }

        // Reached only with one of the three explanation keys, because the guard above has already
        // handled every other type.
        return DataManager.Inst().GetSystemTextByKey( key_res );
    }

    /// <summary> 获取已领取属性培养点描述 </summary>
    public static string GetAlreadyGetAttGrowPoint()
    {
        // The daily welfare strings fill keys 377 to 388 in file order, skipping 379 to 381. The
        // full-attribute text below jumps to 391.
        return DataManager.Inst().GetSystemTextByKey( 377 );
    }

    /// <summary> 获取属性培养点获取描述 </summary>
    public static string GetAttGrowTip()
    {
        return DataManager.Inst().GetSystemTextByKey( 378 );
    }

    /// <summary> 获取昨日福利全部领取 </summary>
    public static string GetYesterdayAll()
    {
        return DataManager.Inst().GetSystemTextByKey( 382 );
    }

    /// <summary> 获取连续签到时长 </summary>
    public static string GetContinueCheckInTime()
    {
        return DataManager.Inst().GetSystemTextByKey( 383 );
    }

    /// <summary> 获取昨日连线时长 </summary>
    public static string GetYesterdayOnlineTime()
    {
        return DataManager.Inst().GetSystemTextByKey( 384 );
    }

    /// <summary> 获取Vip等级 </summary>
    public static string GetVipLevel()
    {
        return DataManager.Inst().GetSystemTextByKey( 385 );
    }

    /// <summary> 获取签到倍数 </summary>
    public static string GetCheckInRate()
    {
        return DataManager.Inst().GetSystemTextByKey( 386 );
    }

    /// <summary> 获取已领取 </summary>
    public static string GetAlreadyReceive()
    {
        return DataManager.Inst().GetSystemTextByKey( 387 );
    }

    /// <summary> 获取已签到 </summary>
    public static string GetAlreadyCheckIn()
    {
        return DataManager.Inst().GetSystemTextByKey( 388 );
    }

    /// <summary> 获取获取每日福利全属性字符 </summary>
    public static string GetUpFightEquipmentAllAtt()
    {
        return DataManager.Inst().GetSystemTextByKey( 391 );
    }

    /// <summary> 是否确认充值 </summary>
    public static string GetChargeTip()
    {
        // The two recharge getters read adjacent keys, 392 and 393. Key 394 is skipped before the
        // shortage text at 395.
        return DataManager.Inst().GetSystemTextByKey( 392 );
    }

    /// <summary> 是否确认充值 </summary>
    public static string GetCharge()
    {
        return DataManager.Inst().GetSystemTextByKey( 393 );
    }

    /// <summary> 元宝不足 </summary>
    public static string GetChargeLack()
    {
        return DataManager.Inst().GetSystemTextByKey( 395 );
    }

    /// <summary> 游戏币购买 </summary>
    public static string GetBuyByPaperMoney()
    {
        return DataManager.Inst().GetSystemTextByKey( 396 );
    }

    /// <summary> 元宝购买 </summary>
    public static string GetBuyByGoldMoney()
    {
        return DataManager.Inst().GetSystemTextByKey( 397 );
    }

    /// <summary> 获取好友列表标题 </summary>
    public static string GetFriendListTitle()
    {
        return DataManager.Inst().GetSystemTextByKey( 399 );
    }

    /// <summary> 没有好友提示 </summary>
    public static string GetNoFriendTip()
    {
        return DataManager.Inst().GetSystemTextByKey( 400 );
    }

    /// <summary> 获取附近玩家标题 </summary>
    public static string GetNearPlayerTitle()
    {
        return DataManager.Inst().GetSystemTextByKey( 401 );
    }

    /// <summary> 无附近玩家提示 </summary>
    public static string GetNoNearPlayerTip()
    {
        return DataManager.Inst().GetSystemTextByKey( 402 );
    }

    /// <summary> 免费复活 </summary>
    public static string GetFreeRevival()
    {
        // The revival group uses 404, 405 and 406 for the free option, the confirmation and the
        // public dungeon option.
        return DataManager.Inst().GetSystemTextByKey( 404 );

    }

    /// <summary> 复活需要 </summary>
    public static string GetSureRevival()
    {
        return DataManager.Inst().GetSystemTextByKey( 405 );
    }

    /// <summary> 复活需要 </summary>
    public static string GetPublicFBRevival()
    {
        return DataManager.Inst().GetSystemTextByKey( 406 );
    }

    /// <summary> 开启声音 </summary>
    public static string GetSoundDes()
    {
        // The settings labels run from 416 to 421: sound, animation, highlight, comparison, then
        // the two title options.
        return DataManager.Inst().GetSystemTextByKey( 416 );
    }

    /// <summary> 获取动画描述 </summary>
    public static string GetEffectDes()
    {
        return DataManager.Inst().GetSystemTextByKey( 417 );
    }

    /// <summary> 获取高亮描述 </summary>
    public static string GetHighLightDes()
    {
        return DataManager.Inst().GetSystemTextByKey( 418 );
    }

    /// <summary> 获取对比描述 </summary>
    public static string GetContrastDes()
    {
        return DataManager.Inst().GetSystemTextByKey( 419 );
    }

    /// <summary> 获取我的称号描述 </summary>
    public static string GetMyTitleDes()
    {
        return DataManager.Inst().GetSystemTextByKey( 420 );
    }

    /// <summary> 获取他人称号描述 </summary>
    public static string GetOtherTitleDes()
    {
        return DataManager.Inst().GetSystemTextByKey( 421 );
    }
    /// <summary> 获取新手教程描述 </summary>
    public static string GetFreshmanTutorialDes()
    {
        return DataManager.Inst().GetSystemTextByKey( 665 );
    }

    /// <summary> 确认传送 </summary>
    public static string GetSureTransfer()
    {
        return DataManager.Inst().GetSystemTextByKey( 423 );
    }

    /// <summary> 没有传送卡 </summary>
    public static string GetNoTransferCard()
    {
        return DataManager.Inst().GetSystemTextByKey( 424 );
    }

    /// <summary> 成为VIP </summary>
    public static string GetBeVIP()
    {
        return DataManager.Inst().GetSystemTextByKey( 425 );
    }

    /// <summary> 我的VIP </summary>
    public static string GetMyVIP()
    {
        return DataManager.Inst().GetSystemTextByKey( 430 );
    }

    /// <summary> 提升到最高级的Vip </summary>
    public static string GetMaxVIP()
    {
        return DataManager.Inst().GetSystemTextByKey( 431 );
    }

    /// <summary> 鼓励VIP </summary>
    public static string GetEncourageVIP()
    {
        return DataManager.Inst().GetSystemTextByKey( 432 );
    }

    /// <summary> 每日奖励 </summary>
    public static string GetEverydayAward()
    {
        return DataManager.Inst().GetSystemTextByKey( 433 );
    }

    /// <summary> 至尊VIP说明 </summary>
    public static string GetVIPTip()
    {
        return DataManager.Inst().GetSystemTextByKey( 504 );
    }
    /// <summary> 转职 </summary>
    public static string GetTransferTitle()
    {
        return DataManager.Inst().GetSystemTextByKey( 756 );
    }

    /// <summary> 创建公会 -- 公会名字</summary>
    public static string GetCreateGuildName()
    {
        // The guild management strings sit in the 448 to 464 range but skip several numbers: 449,
        // 456–460 and 463 are not read here.
        return DataManager.Inst().GetSystemTextByKey( 448 );
    }

    /// <summary> 解散公会提示 </summary>
    public static string GetDismissGuild()
    {
        return DataManager.Inst().GetSystemTextByKey( 450 );
    }

    /// <summary> 存在军团成员,团长不能解散 </summary>
    public static string GetNotQuitGuild()
    {
        return DataManager.Inst().GetSystemTextByKey( 451 );
    }

    /// <summary> 修改公会名字 </summary>
    public static string GetChangeGuildName()
    {
        return DataManager.Inst().GetSystemTextByKey( 452 );
    }

    /// <summary> 解散公会 </summary>
    public static string GetDismissGuildName()
    {
        return DataManager.Inst().GetSystemTextByKey( 453 );
    }

    /// <summary> 退会 </summary>
    public static string GetQuitGuildName()
    {
        return DataManager.Inst().GetSystemTextByKey( 454 );
    }

    /// <summary> 成员 </summary>
    public static string GetGuildMemberName()
    {
        return DataManager.Inst().GetSystemTextByKey( 455 );
    }

    /// <summary> 请选择一个公会 </summary>
    public static string GetGuildChooseTip()
    {
        return DataManager.Inst().GetSystemTextByKey( 461 );
    }

    /// <summary> 公会名字 </summary>
    public static string GetGuildName()
    {
        return DataManager.Inst().GetSystemTextByKey( 462 );
    }

    /// <summary> 没有加入军团</summary>
    public static string GetNoGuild()
    {
        return DataManager.Inst().GetSystemTextByKey( 464 );
    }

    /// <summary> 获取公会职务名字 </summary>
    public static string GetGuildJobName( GameDefine.EGUILD_PERMISSION type )
    {
        int key = 0;

        // Maps the three guild permission levels to the consecutive keys 1526, 1527 and 1528, from
        // member up.
        switch( type )
        {
            case GameDefine.EGUILD_PERMISSION.PERMISSION_MEMBER:
                key = 1526;
                break;
            case GameDefine.EGUILD_PERMISSION.PERMISSION_STARETS:
                key = 1527;
                break;
            case GameDefine.EGUILD_PERMISSION.PERMISSION_PRESES:
                key = 1528;
                break;
            default:
                break;
        }

        return DataManager.Inst().GetSystemTextByKey( key );
    }

    /// <summary> 进入庄园战需要消耗番茄 </summary>
    public static string GetSureEnterHomeDefence()
    {
        return DataManager.Inst().GetSystemTextByKey( 470 );
    }

    /// <summary> 战斗结果胜利 </summary>
    public static string GetBattleResultWin()
    {
        // Win and lose results use the adjacent keys 888 and 889.
        return DataManager.Inst().GetSystemTextByKey( 888 );
    }

    /// <summary> 战斗结果失败 </summary>
    public static string GetBattleResultLose()
    {
        return DataManager.Inst().GetSystemTextByKey( 889 );
    }

    /// <summary> 不能洗练 </summary>
    public static string GetChooseForging()
    {
        // The forging strings use 517 to 521, then jump to 531 and 538 for the resolve tip and
        // confirmation.
        return DataManager.Inst().GetSystemTextByKey( 517 );
    }

    /// <summary> 不能洗练 </summary>
    public static string GetNoForging()
    {
        return DataManager.Inst().GetSystemTextByKey( 518 );
    }

    /// <summary> 是否确认洗练 </summary>
    public static string GetSureRecast()
    {
        return DataManager.Inst().GetSystemTextByKey( 519 );
    }

    /// <summary> 不能分解(非强化状态分解的哪一个) </summary>
    public static string GetChooseResolve()
    {
        return DataManager.Inst().GetSystemTextByKey( 520 );
    }

    /// <summary> 没有分解物品 </summary>
    public static string GetNoResolve()
    {
        return DataManager.Inst().GetSystemTextByKey( 521 );
    }

    /// <summary> 分解可提升武器的支出道具列表 </summary>
    public static string GetResolveTip()
    {
        return DataManager.Inst().GetSystemTextByKey( 531 );
    }

    /// <summary> 是否确认分解 </summary>
    public static string GetSureResolve()
    {
        return DataManager.Inst().GetSystemTextByKey( 538 );
    }
    //气壳设备锻造选中装备穿戴状态文字字符
    static public string GetForgingIsWearString()
    {
        return DataManager.Inst().GetSystemTextByKey( 667 );
    }
    //气壳设备锻造选中装备穿戴状态文字解释字符
    static public string GetForgingIsWearExplainString()
    {
        return DataManager.Inst().GetSystemTextByKey( 668 );
    }

    /// <summary>获取副本关卡标题文字</summary>
    static public string GetMoneyFuben()
    {
        // The three dungeon category titles take the consecutive keys 476, 477 and 478.
        return DataManager.Inst().GetSystemTextByKey( 476 );
    }

    /// <summary>获取副本关卡标题文字</summary>
    static public string GetWeaponMaterialFuben()
    {
        return DataManager.Inst().GetSystemTextByKey( 477 );
    }

    /// <summary>获取副本关卡标题文字</summary>
    static public string GetEquipMaterialFuben()
    {
        return DataManager.Inst().GetSystemTextByKey( 478 );
    }
    //排名空格字符
    static public string GetRoleRank()
    {
        // Ranking labels use 494 to 497 and list labels 498 to 501.
        return DataManager.Inst().GetSystemTextByKey( 494 );
    }
    //排名空格字符
    static public string GetAchievementRank()
    {
        return DataManager.Inst().GetSystemTextByKey( 495 );
    }
    //排名空格字符
    static public string GetWarRank()
    {
        return DataManager.Inst().GetSystemTextByKey( 496 );
    }
    //排名空格字符
    static public string GetSportRank()
    {
        return DataManager.Inst().GetSystemTextByKey( 497 );
    }
    //列表空格字符
    static public string GetRoleList()
    {
        return DataManager.Inst().GetSystemTextByKey( 498 );
    }
    //列表空格字符
    static public string GetAchievementList()
    {
        return DataManager.Inst().GetSystemTextByKey( 499 );
    }
    //列表空格字符
    static public string GetGuildList()
    {
        return DataManager.Inst().GetSystemTextByKey( 500 );
    }
    //列表空格字符
    static public string GetSportList()
    {
        return DataManager.Inst().GetSystemTextByKey( 501 );
    }
    //列表空格字符
    static public string GetWarList()
    {
        // The war list label is the exception in this group: it comes from a pinyin UI key rather
        // than from a number after 501.
        return PingyingToChinese.GetUiText( "zhanlibang" );
    }
    /// <summary> 获取衣类型 </summary>
    public static string GetClothes()
    {
        return DataManager.Inst().GetSystemTextByKey( 229 );
    }
    /// <summary> 获取武器类型 </summary>
    public static string GetWeaponShape()
    {
        return DataManager.Inst().GetSystemTextByKey( 230 );
    }

    /// <summary> 获取武器类型 </summary>
    public static string GetWeaponShape( int type )
    {
        // Overload of the parameterless GetWeaponShape that maps each weapon type to its short
        // name, keys 890 to 893. An int outside the four types returns an empty string straight
        // from the default case.
        GameDefine.EWEAPON_TYPE styep = (GameDefine.EWEAPON_TYPE)type;

        string shape = "";

        switch( styep )
        {
            case GameDefine.EWEAPON_TYPE.WEAPON_SHIELD:
                shape = DataManager.Inst().GetSystemTextByKey( 890 );
                break;
            case GameDefine.EWEAPON_TYPE.WEAPON_HANDS:
                shape = DataManager.Inst().GetSystemTextByKey( 891 );
                break;
            case GameDefine.EWEAPON_TYPE.WEAPON_GUN:
                shape = DataManager.Inst().GetSystemTextByKey( 892 );
                break;
            case GameDefine.EWEAPON_TYPE.WEAPON_STAFF:
                shape = DataManager.Inst().GetSystemTextByKey( 893 );
                break;
            default:
                return "";
        }

        // Reached only after one of the four cases has set shape, so the result is never the
        // initial empty string.
        return shape;
    }

    /// <summary> 获取武器类型 </summary>
    public static string GetWeaponTypeName( int type , bool isFullName = false )
    {
        GameDefine.EWEAPON_TYPE styep = (GameDefine.EWEAPON_TYPE)type;

        string shape = "";

        // Shares the short-name keys 890–893 with GetWeaponShape(int). The flag only changes
        // shield and two-handed weapons. For example, WEAPON_SHIELD reads key 73 when isFullName
        // is true and key 890 when it is false.
        switch( styep )
        {
            case GameDefine.EWEAPON_TYPE.WEAPON_SHIELD:
                if( isFullName )
                {
                    shape = DataManager.Inst().GetSystemTextByKey( 73 );
                }
                else
                {
                    shape = DataManager.Inst().GetSystemTextByKey( 890 );
                }

                break;
            case GameDefine.EWEAPON_TYPE.WEAPON_HANDS:
                if( isFullName )
                {
                    shape = DataManager.Inst().GetSystemTextByKey( 205 );
                }
                else
                {
                    shape = DataManager.Inst().GetSystemTextByKey( 891 );
                }
                break;
            // Gun and staff have a single form, so isFullName does not change their text.
            case GameDefine.EWEAPON_TYPE.WEAPON_GUN:
                shape = DataManager.Inst().GetSystemTextByKey( 892 );
                break;
            case GameDefine.EWEAPON_TYPE.WEAPON_STAFF:
                shape = DataManager.Inst().GetSystemTextByKey( 893 );
                break;
            default:
                return "";
        }

        return shape;
    }

    /// <summary> 获取武器剑名字 </summary>
    public static string GetWeaponSwordString()
    {
        return DataManager.Inst().GetSystemTextByKey( 338 );
    }

    /// <summary> 获取武器剑描述名字 </summary>
    public static string GetWeaponSwordExplainString()
    {
        return DataManager.Inst().GetSystemTextByKey( 339 );
    }

    /// <summary> 获取武器名字 </summary>
    public static string GetWeaponNameString()
    {
        return DataManager.Inst().GetSystemTextByKey( 340 );
    }

    /// <summary> 获取武器名字描述 </summary>
    public static string GetWeaponNameExplainString()
    {
        return DataManager.Inst().GetSystemTextByKey( 341 );
    }

    /// <summary> 获取武器引入提示 </summary>
    public static string GetImportNewWeapon()
    {
        return DataManager.Inst().GetSystemTextByKey( 364 );
    }

    /// <summary> 获取武器点数 </summary>
    public static string GetWeaponPointString()
    {
        return DataManager.Inst().GetSystemTextByKey( 348 );
    }

    /// <summary> 获取武器点数名字 </summary>
    public static string GetWeaponPointExplainString()
    {
        return DataManager.Inst().GetSystemTextByKey( 349 );
    }

    /// <summary> 获取武器等级 </summary>
    public static string GetWeaponLevelString()
    {
        // GetPropertyOverviewString also reads this key for WeaponLevel, so editing it changes
        // both the weapon panel and the property overview.
        return DataManager.Inst().GetSystemTextByKey( 350 );
    }

    /// <summary> 获取武器等级描述 </summary>
    public static string GetWeaponLevelExplainString()
    {
        return DataManager.Inst().GetSystemTextByKey( 351 );
    }

    /// <summary> 获取武器阶数 </summary>
    public static string GetWeaponPhaseString()
    {
        // GetPropertyOverviewString reuses this for WeaponGrade, and
        // GetPropertyOverviewExplainString reuses the explanation getter below (key 353).
        return DataManager.Inst().GetSystemTextByKey( 352 );
    }

    /// <summary> 获取武器评级 </summary>
    public static string GetWeaponPhaseExplainString()
    {
        return DataManager.Inst().GetSystemTextByKey( 353 );
    }

    /// <summary> 获取武器经验名字 </summary>
    public static string GetWeaponExpString()
    {
        // The weapon panel pairs each label with its explanation on the next key: sword 338/339,
        // name 340/341, points 348/349, level 350/351, grade 352/353, experience 354/355 and
        // main-board sword 359/360.
        return DataManager.Inst().GetSystemTextByKey( 354 );
    }

    /// <summary> 获取武器经验名字 </summary>
    public static string GetWeaponExpExplainString()
    {
        return DataManager.Inst().GetSystemTextByKey( 355 );
    }

    /// <summary> 获取主控武器剑名字 </summary>
    public static string GetMainBoardEquipSwordString()
    {
        return DataManager.Inst().GetSystemTextByKey( 359 );
    }

    /// <summary> 获取主控武器剑描述 </summary>
    public static string GetMainBoardEquipSwordExplainString()
    {
        return DataManager.Inst().GetSystemTextByKey( 360 );
    }
    /// <summary> 获取装备类型位置类型名字 </summary>
    public static string GetEquipmentTypeNameByPos( uint type )
    {
        // Positions 0 to 6 map to keys 281 to 287. Positions 7, 8, 9 and 10 all read 288, and 11
        // reads 289. For example, position 9 shows the same text as position 7, and 12 or higher
        // returns an empty string.
        switch( type )
        {
            case 0:
                return DataManager.Inst().GetSystemTextByKey( 281 );
            case 1:
                return DataManager.Inst().GetSystemTextByKey( 282 );
            case 2:
                return DataManager.Inst().GetSystemTextByKey( 283 );
            case 3:
                return DataManager.Inst().GetSystemTextByKey( 284 );
            case 4:
                return DataManager.Inst().GetSystemTextByKey( 285 );
            case 5:
                return DataManager.Inst().GetSystemTextByKey( 286 );
            case 6:
                return DataManager.Inst().GetSystemTextByKey( 287 );
            case 7:
                return DataManager.Inst().GetSystemTextByKey( 288 );
            case 8:
                return DataManager.Inst().GetSystemTextByKey( 288 );
            case 9:
                return DataManager.Inst().GetSystemTextByKey( 288 );
            case 10:
                return DataManager.Inst().GetSystemTextByKey( 288 );
            case 11:
                return DataManager.Inst().GetSystemTextByKey( 289 );
            default:
                return "";
        }
    }

    /// <summary> 获取装备类型位置类型名字 </summary>
    public static string GetEquipmentTypeNameByType( int type )
    {
        // Shares keys 281 to 288 with GetEquipmentTypeNameByPos for codes 0 to 7, but type 8 here
        // reads 289, which the position-based method gives only to slot 11.
        switch( type )
        {
            case 0:
                return DataManager.Inst().GetSystemTextByKey( 281 );
            case 1:
                return DataManager.Inst().GetSystemTextByKey( 282 );
            case 2:
                return DataManager.Inst().GetSystemTextByKey( 283 );
            case 3:
                return DataManager.Inst().GetSystemTextByKey( 284 );
            case 4:
                return DataManager.Inst().GetSystemTextByKey( 285 );
            case 5:
                return DataManager.Inst().GetSystemTextByKey( 286 );
            case 6:
                return DataManager.Inst().GetSystemTextByKey( 287 );
            case 7:
                return DataManager.Inst().GetSystemTextByKey( 288 );
            case 8:
                return DataManager.Inst().GetSystemTextByKey( 289 );
            default:
                return "";
        }
    }
    /// <summary> 获取道具类型名字 </summary>
    public static string GetItemTypeName( int type )
    {
        // Only codes 11 to 21 are named. Stacked case labels send 12, 17, 18 and 19 to the same
        // key 296, and 13 to 16 read 297 to 300. Code 21 reads 1509 and code 20 reads 1510;
        // anything else returns an empty string.
        switch( type )
        {
            case 11:
                return DataManager.Inst().GetSystemTextByKey( 295 );
            case 12:
            case 17:
            case 18:
            case 19:
                return DataManager.Inst().GetSystemTextByKey( 296 );
            case 13:
                return DataManager.Inst().GetSystemTextByKey( 297 );
            case 14:
                return DataManager.Inst().GetSystemTextByKey( 298 );
            case 15:
                return DataManager.Inst().GetSystemTextByKey( 299 );
            case 16:
                return DataManager.Inst().GetSystemTextByKey( 300 );
            case 21:
                return DataManager.Inst().GetSystemTextByKey( 1509 );
            case 20:
                return DataManager.Inst().GetSystemTextByKey( 1510 );
            default:
                return "";
        }
    }
    /// <summary> 获取装备评分 </summary>
    public static string GetEquipmentScore()
    {
        return DataManager.Inst().GetSystemTextByKey( 304 );
    }

    /// <summary> 获取武器品阶名称 </summary>
    public static string GetWeaponPhaseName( int phase )
    {
        // Phases 0 to 10 map to key 366 plus the phase, so phase 4 reads 370 and phase 10 reads
        // 376. Any other value, including negatives and 11 or more, reads 366, the same text as
        // phase 0.
        int id_res = 0;
        if( phase == 0 )
        {
            id_res = 366;
        }
        else if( phase == 1 )
        {
            id_res = 367;
        }
        else if( phase == 2 )
        {
            id_res = 368;
        }
        else if( phase == 3 )
        {
            id_res = 369;
        }
        else if( phase == 4 )
        {
            id_res = 370;
        }
        else if( phase == 5 )
        {
            id_res = 371;
        }
        else if( phase == 6 )
        {
            id_res = 372;
        }
        else if( phase == 7 )
        {
            id_res = 373;
        }
        else if( phase == 8 )
        {
            id_res = 374;
        }
        else if( phase == 9 )
        {
            id_res = 375;
        }
        else if( phase == 10 )
        {
            id_res = 376;
        }
        else
        {
            id_res = 366;
        }

        return DataManager.Inst().GetSystemTextByKey( id_res );
    }
    /// <summary> 角色皮肤使用 </summary>
    public static string GetRoleSkinUse()
    {
        return DataManager.Inst().GetSystemTextByKey( 894 );
    }

    //-------------------------------商店字符--------------------------------------
    //出售提示标题
    static public string GetSaleTitle()
    {
        return DataManager.Inst().GetSystemTextByKey( 895 );
    }
    //商店页签名字
    static public string GetStoreName( int type )
    {
        // Rejects anything at or below 100, or at or above 508, before the switch. Inside that
        // range only 101 to 105 and 507 have names; the switch's default returns an empty string
        // for the rest, such as 300.
        if( type <= 100 || type >= 508 )
        {
            return "";
        }

        switch( type )
        {
            // Tabs 101 to 105 map to keys 290 to 294, so tab 103 reads key 292. Tab 507 reads the
            // unrelated key 896.
            case 101:
                return DataManager.Inst().GetSystemTextByKey( 290 );
            case 102:
                return DataManager.Inst().GetSystemTextByKey( 291 );
            case 103:
                return DataManager.Inst().GetSystemTextByKey( 292 );
            case 104:
                return DataManager.Inst().GetSystemTextByKey( 293 );
            case 105:
                return DataManager.Inst().GetSystemTextByKey( 294 );
            case 507:
                return DataManager.Inst().GetSystemTextByKey( 896 );
            default:
                return "";
        }
    }

    static public string GetHomeStoreGoodsNum( int num )
    {
        // Puts the number between two entries with a single space on each side. For num 12 the
        // result is entry 589, then " 12 ", then entry 897.
        return DataManager.Inst().GetSystemTextByKey( 589 ) + " " + num + " " + DataManager.Inst().GetSystemTextByKey( 897 );
    }

    /// <summary>商池物品数量文字</summary>
    static public string GetStoreGoodsNumText()
    {
        return DataManager.Inst().GetSystemTextByKey( 898 );     
    }
    //刷新价格提示
    static public string GetStoreUpdateGoodsNumText()
    {
        return DataManager.Inst().GetSystemTextByKey( 899 );
    }
    //商店标题
    static public string GetHomeStoreTitle()
    {
        return DataManager.Inst().GetSystemTextByKey( 819 );
    }
    //购买按钮文字
    static public string GetHomeStoreBuy()
    {
        return DataManager.Inst().GetSystemTextByKey( 900 );
    }
    //充装饰控制按钮文字
    static public string GetHomeStoreChongZhuShi()
    {
        // The store filter buttons use keys 901 to 906 in file order. The buy button above reads
        // 900.
        return DataManager.Inst().GetSystemTextByKey( 901 );
    }
    //剑盾按钮文字
    static public string GetHomeStoreJianDun()
    {
        return DataManager.Inst().GetSystemTextByKey( 902 );
    }
    //双手按钮文字
    static public string GetHomeStoreShuangShou()
    {
        return DataManager.Inst().GetSystemTextByKey( 903 );
    }
    //火枪按钮文字
    static public string GetHomeStoreHuoQiang()
    {
        return DataManager.Inst().GetSystemTextByKey( 904 );
    }
    //杖按钮文字
    static public string GetHomeStoreFaZhang()
    {
        return DataManager.Inst().GetSystemTextByKey( 905 );
    }
    //其它按钮文字
    static public string GetHomeStoreQiTa()
    {
        return DataManager.Inst().GetSystemTextByKey( 906 );
    }

    static public string GetStoreBuyText()
    {
        return DataManager.Inst().GetSystemTextByKey( 556 );
    }

    /// <summary> 大商城首页页签文字 </summary>
    static public string GetBigMallMainPageName()
    {
        // The mall tabs use keys 541 to 546 in file order, from the main page to the TT bean zone.
        return DataManager.Inst().GetSystemTextByKey( 541 );
    }

    /// <summary> 大商城武器外装页签文字 </summary>
    static public string GetBigMallWeaponClothesName()
    {
        return DataManager.Inst().GetSystemTextByKey( 542 );
    }

    /// <summary> 大商城道具材料页签文字 </summary>
    static public string GetBigMallPropMaterialName()
    {
        return DataManager.Inst().GetSystemTextByKey( 543 );
    }

    /// <summary> 大商城优惠礼包页签文字 </summary>
    static public string GetBigMallSaleGiftName()
    {
        return DataManager.Inst().GetSystemTextByKey( 544 );
    }

    /// <summary> 大商城会员特惠页签文字 </summary>
    static public string GetBigMallVIPTableName()
    {
        return DataManager.Inst().GetSystemTextByKey( 545 );
    }

    /// <summary> 大商城TT豆专区页签文字 </summary>
    static public string GetBigMallTTBeanZoneName()
    {
        return DataManager.Inst().GetSystemTextByKey( 546 );
    }

    /// <summary> 外装已拥有 </summary>
    static public string GetClothesAlreadyBuy()
    {
        return DataManager.Inst().GetSystemTextByKey( 907 );
    }

    /// <summary> 武器已拥有 </summary>
    static public string GetWeaponAlreadyBuy()
    {
        return DataManager.Inst().GetSystemTextByKey( 908 );
    }



    /// <summary> 获取副本 -- 副本难度 简单 普通 困难 </summary>
    public static string GetFubenMode( int mode )
    {
        // Difficulty counts from 0 here: 0 reads 909, 1 reads 910 and 2 reads 911. Any other mode
        // returns an empty string. GetHomeFightMode counts from 1.
        switch( mode )
        {
            case 0:
                return DataManager.Inst().GetSystemTextByKey( 909 );
            case 1:
                return DataManager.Inst().GetSystemTextByKey( 910 );
            case 2:
                return DataManager.Inst().GetSystemTextByKey( 911 );
            default:
                return "";
        }

    }

    /// <summary> 副本需要通关之后才能重置 </summary>
    static public string GetNotPassFuben()
    {
        return DataManager.Inst().GetSystemTextByKey( 483 );
    }

    /// <summary> 不能投放貔貅 </summary>
    static public string GetNotThrowPoint()
    {
        // Dungeon notices use 483 and 484, then 487, 488, 492 and 493.
        return DataManager.Inst().GetSystemTextByKey( 484 );
    }

    /// <summary> 获取副本 _ 什么额外奖励都不配置的话使用此描述</summary>
    static public string GetNoExtra()
    {
        return DataManager.Inst().GetSystemTextByKey( 487 );
    }

    /// <summary> 获取副本 _ 通关额外奖励 </summary>
    static public string GetExtra()
    {
        return DataManager.Inst().GetSystemTextByKey( 488 );
    }

    /// <summary> 副本_发布组队战略提示</summary>
    static public string GetPublicStratetegyTip()
    {
        return DataManager.Inst().GetSystemTextByKey( 492 );
    }

    /// <summary> 副本_没有空座位发布了组队战略，提示当前没有空座位可以发布组队战略</summary>
    static public string GetNoEmptyStratetegyTip()
    {
        return DataManager.Inst().GetSystemTextByKey( 493 );
    }

    /// <summary>
    /// Reads key 646. The neighbouring GetWaijiaoAdd reads 647.
    /// </summary>
    static public string GetHuoLiAdd()
    {
        return DataManager.Inst().GetSystemTextByKey( 646 );
    }

    static public string GetWaijiaoAdd()
    {
        return DataManager.Inst().GetSystemTextByKey( 647 );
    }

    static public string GetActivityFubenTowerArrangeTip()
    {
        return DataManager.Inst().GetSystemTextByKey( 683 );
    }

    /// <summary> 随机道具获取失败 </summary>
    public static string GetRandomItemFail()
    {
        // The three gain-failure messages use 301, 302 and 303, in the order random item, player
        // experience and weapon experience.
        return DataManager.Inst().GetSystemTextByKey( 301 );
    }

    /// <summary> 人物经验获取失败 </summary>
    public static string GetPlayerExpFail()
    {
        return DataManager.Inst().GetSystemTextByKey( 302 );
    }

    /// <summary> 武器经验获取失败 </summary>
    public static string GetWeaponExpFail()
    {
        return DataManager.Inst().GetSystemTextByKey( 303 );
    }

    /// <summary> 频道已抢光 </summary>
    public static string GetChannelFull()
    {
        // Takes a template from entry 638 and fills it with the channel label from entry 639
        // through string.Format. With a template "{0} full" and a label "Channel" the result is
        // "Channel full". A template holding braces that do not form a valid index-0 placeholder
        // makes string.Format throw FormatException.
        string Res = DataManager.Inst().GetSystemTextByKey( 638 );
        return string.Format( Res, GetChannel() );
    }

    /// <summary> 频道 </summary>
    public static string GetChannel()
    {
        return DataManager.Inst().GetSystemTextByKey( 639 );
    }

    /// <summary> 当前装备列表 </summary>
    public static string GetFightEquimentTips()
    {
        return DataManager.Inst().GetSystemTextByKey( 305 );
    }

    /// <summary> 新功能开启提示 </summary>
    public static string GetJackarooGuideTipsString( CNewFunctionTips.EJACKAROO_GUIDE_TYPE type )
    {
        // Starts empty, so a guide type the switch does not list returns an empty string. The
        // first twelve types read keys 912 to 923; Daily_Task reads 961 and ShiJi reads 1519.
        string text = "";
        switch( type )
        {
            case CNewFunctionTips.EJACKAROO_GUIDE_TYPE.ROLE_POINT:
                text = DataManager.Inst().GetSystemTextByKey( 912 );
                break;
            case CNewFunctionTips.EJACKAROO_GUIDE_TYPE.WEAPON_POINT:
                text = DataManager.Inst().GetSystemTextByKey( 913 );
                break;
            case CNewFunctionTips.EJACKAROO_GUIDE_TYPE.WEAPON_UPGRADE:
                text = DataManager.Inst().GetSystemTextByKey( 914 );
                break;
            case CNewFunctionTips.EJACKAROO_GUIDE_TYPE.WEAPON_ADVANCED:
                text = DataManager.Inst().GetSystemTextByKey( 915 );
                break;
            case CNewFunctionTips.EJACKAROO_GUIDE_TYPE.WEAPON_CONTOUR:
                text = DataManager.Inst().GetSystemTextByKey( 916 );
                break;
            case CNewFunctionTips.EJACKAROO_GUIDE_TYPE.CLOTHES_CONTOUR:
                text = DataManager.Inst().GetSystemTextByKey( 917 );
                break;
            case CNewFunctionTips.EJACKAROO_GUIDE_TYPE.EQUIP_RECAST:
                text = DataManager.Inst().GetSystemTextByKey( 918 );
                break;
            case CNewFunctionTips.EJACKAROO_GUIDE_TYPE.EQUIP_UPGRADE:
                text = DataManager.Inst().GetSystemTextByKey( 919 );
                break;
            case CNewFunctionTips.EJACKAROO_GUIDE_TYPE.MACHINE_UPGRADE:
                text = DataManager.Inst().GetSystemTextByKey( 920 );
                break;
            case CNewFunctionTips.EJACKAROO_GUIDE_TYPE.GUILD_APPLY:
                text = DataManager.Inst().GetSystemTextByKey( 921 );
                break;
            case CNewFunctionTips.EJACKAROO_GUIDE_TYPE.ATTRIBUTE_STRENGTHEN:
                text = DataManager.Inst().GetSystemTextByKey( 922 );
                break;
            case CNewFunctionTips.EJACKAROO_GUIDE_TYPE.BAG_PACKAGE:
                text = DataManager.Inst().GetSystemTextByKey( 923 );
                break;
            case CNewFunctionTips.EJACKAROO_GUIDE_TYPE.Daily_Task:
                text = DataManager.Inst().GetSystemTextByKey( 961 );
                break;
            case CNewFunctionTips.EJACKAROO_GUIDE_TYPE.ShiJi:
                text = DataManager.Inst().GetSystemTextByKey( 1519 );
                break;
            default:
                break;
        }
        return text;
    }

    /// <summary> 没有角色信息时显示,防止角色取得失败 -> 为了代码容错 </summary>
    public static string GetNoPlayerInfo()
    {
        return DataManager.Inst().GetSystemTextByKey( 654 );
    }

    //--------------------------宝箱文字数据
    //人民币宝箱文字描述
    static public string GetRMBChestsInfo()
    {
        // Entry 924 comes first, then entries 925, 926 and 927, each wrapped in its own Unity
        // rich-text color tag and followed by the "、" list separator, and finally entry 928
        // uncolored. The tags only change the display where the receiving text component has rich
        // text turned on.
        return DataManager.Inst().GetSystemTextByKey( 924 ) + "<color=#FF0000>" + DataManager.Inst().GetSystemTextByKey( 925 )
        + "</color>、" + "<color=#FFA500>" + DataManager.Inst().GetSystemTextByKey( 926 )
        + "</color>、" + "<color=#800080>" + DataManager.Inst().GetSystemTextByKey( 927 )
        + "</color>、" + DataManager.Inst().GetSystemTextByKey( 928 );
    }

    //游戏币宝箱文字描述
    static public string GetGameMoneyChestsInfo()
    {
        // Built the same way as GetRMBChestsInfo, starting from entry 924 and coloring entry 927
        // as well, but with a different color code for 927. It continues with colored entries 929
        // and 930 and ends with entry 931 uncolored.
        return DataManager.Inst().GetSystemTextByKey( 924 ) + "<color=#990099>" + DataManager.Inst().GetSystemTextByKey( 927 )
        + "</color>、" + "<color=#0000FF>" + DataManager.Inst().GetSystemTextByKey( 929 )
        + "</color>、" + "<color=#00FF00>" + DataManager.Inst().GetSystemTextByKey( 930 )
        + "</color>、" + DataManager.Inst().GetSystemTextByKey( 931 );
    }
    //免费宝箱文字
    static public string GetChestsFree()
    {
        // The chest screen strings fill keys 932 to 944 in file order, and the two options below
        // continue at 945 and 946.
        return DataManager.Inst().GetSystemTextByKey( 932 );
    }
    //免费宝箱时间提示文字
    static public string GetChestsTimeFree()
    {
        // Adds one trailing space after entry 933, so any text a caller appends stays apart from
        // it.
        return DataManager.Inst().GetSystemTextByKey( 933 ) + " ";
    }
    //必中宝箱文字
    static public string GetChestsBiZhong()
    {
        return DataManager.Inst().GetSystemTextByKey( 934 );
    }
    //必中宝箱次数文字
    static public string GetChestsBiZhongNum( uint num )
    {
        // Puts the count between two entries with a space on each side. With num 8 the result is
        // entry 935, then " 8 ", then entry 936. The uint parameter means the count cannot be
        // negative.
        return DataManager.Inst().GetSystemTextByKey( 935 ) + " " + num + " " + DataManager.Inst().GetSystemTextByKey( 936 );
    }
    //宝箱界面标题文字
    static public string GetChestsTitle()
    {
        return DataManager.Inst().GetSystemTextByKey( 937 );
    }
    //宝箱界面右下角文字
    static public string GetChestsToPreview()
    {
        return DataManager.Inst().GetSystemTextByKey( 938 );
    }
    //游戏币宝箱文字
    static public string GetGameMoneyChests()
    {
        return DataManager.Inst().GetSystemTextByKey( 939 );
    }
    //人名币宝箱文字
    static public string GetRMBChests()
    {
        return DataManager.Inst().GetSystemTextByKey( 940 );
    }
    //开启一次
    static public string GetChestsOnce()
    {
        return DataManager.Inst().GetSystemTextByKey( 941 );
    }
    //开启十次
    static public string GetChestsTenTimes()
    {
        return DataManager.Inst().GetSystemTextByKey( 942 );
    }
    //再来一次
    static public string GetChestsOnceAgain()
    {
        return DataManager.Inst().GetSystemTextByKey( 943 );
    }
    //再来十次
    static public string GetChestsTenAgain()
    {
        return DataManager.Inst().GetSystemTextByKey( 944 );
    }
    //使用（优化图片描述文字使用）
    static public string GetUseText()
    {
        return DataManager.Inst().GetSystemTextByKey( 945 );
    }
    //从不（优化图片使用）
    static public string GetNever()
    {
        return DataManager.Inst().GetSystemTextByKey( 946 );
    }
    //装备对比中文字修改为“当前装备”、“新的装备”
    static public string GetNowEquip()
    {
        // The current-equipment label reads key 741, while the matching new-equipment label below
        // reads the unrelated key 947.
        return DataManager.Inst().GetSystemTextByKey( 741 );
    }
    static public string GetNewEquip()
    {
        return DataManager.Inst().GetSystemTextByKey( 947 );
    }
}
