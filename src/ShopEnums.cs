// Shop, prize and activity constants named by the code.

/// <summary>
/// Store kinds passed to CStore.ShowStore; the number is the store type sent to the server.
/// </summary>
public static class EShopType
{
    public const int E_SHOP_TYPE_16 = 16;       //拳馆商店
}

/// <summary>
/// Item kind of a shop entry: main-board equipment, item type 14 (GameApi.CheckEquipContrast
/// lists worn equipment with GetWareList(14, ...)).
/// </summary>
public enum enShopItemType
{
    EShopItemType_Equip = GameDefine.EITEM_TYPE.ITEM_TYPE_FIGHT,
}

/// <summary>
/// Special prize ids of a building's yield; any other id is an item template id. Money, gold and
/// TT use the ids of the reward platform (0, 1, -1); the cards and the guild medal follow them.
/// </summary>
public enum CEX_PRIZE_TYPE
{
    CEX_PRIZE_TYPE_GAMEMONEY = 0,   //游戏币
    CEX_PRIZE_TYPE_GOLD = 1,        //储灵币
    CEX_PRIZE_TYPE_TT = -1,         //TT豆
    CEX_PRIZE_TYPE_DOWN = -2,       //传送卡
    CEX_PRIZE_TYPE_JINGHUA = -3,    //扫荡卡
    CEX_PRIZE_TYPE_PAPERI = -4,     //公会勋章
}

/// <summary>
/// VIP level 0 is no VIP.
/// </summary>
public enum ServerVIPLv
{
    DEF = 0,
}

/// <summary>
/// The three main attributes as the server numbers them (attack, defense, energy).
/// </summary>
public enum TabFormulaType
{
    ATTR_TYPE_1 = 0,    //攻击
    ATTR_TYPE_2 = 1,    //防御
    ATTR_TYPE_3 = 2,    //能量
}

/// <summary>
/// The VIP bonus attributes as GameDefine.EATTRIBUTE_TYPE ids.
/// </summary>
public enum EAttribute
{
    ATTR_JiaoJi = GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_DIPLOMACY,   //交际
    ATTR_MoYunLuck = GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_LUCKY,    //幸运
    ATTR_MoFa = GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_VITALITY,      //活力
    ATTR_XueShi = GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_KNOWLEDGE,   //学识
}

/// <summary>
/// Activity kinds (ActiveTem.m_iType, ActiveContentBase.m_iChooseType) as GameDefine.EACTIVITY_TYPE
/// numbers them; the Activity_* panels set 1-4 in their own files.
/// </summary>
public enum Activity_Type
{
    ACTIVITY_EVERYDAYSURPRISED = GameDefine.EACTIVITY_TYPE.ACTIVITY_PRE_DAY,   //每日惊喜
    ACTIVITY_BANGONGFENGYUN = GameDefine.EACTIVITY_TYPE.ACTIVITY_STRONGMAN,    //统领天下
    ACTIVITY_ONLYTEXT = GameDefine.EACTIVITY_TYPE.ACTIVITY_STRING,             //纯文字
    ACTIVITY_TIYANLISHBU = GameDefine.EACTIVITY_TYPE.ACTIVITY_TILIZHUSHE,      //体力
    ACTIVITY_CODING = GameDefine.EACTIVITY_TYPE.ACTIVITY_REDPACKET,            //兑换码红包
    ACTIVITY_EVERYDAYCHONGZHI = GameDefine.EACTIVITY_TYPE.ACTIVITY_DAY_ACT,    //每日充值
}

/// <summary>
/// State of one activity reward (UserData.ActiveChange: 1 can get, 2 cannot, 3 received).
/// </summary>
public enum Activity_Reward_Get_Type
{
    ACTIVITY_REWARD_GET_TYPE_CAN_GET = 1,
    ACTIVITY_REWARD_GET_TYPE_CANNOT_GET = 2,
    ACTIVITY_REWARD_GET_TYPE_COMPLETE = 3,
}

public enum ActiveResultType
{
    CanGet = Activity_Reward_Get_Type.ACTIVITY_REWARD_GET_TYPE_CAN_GET,
}
