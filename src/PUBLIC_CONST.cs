/// <summary>
/// Constants shared with the world server.
/// </summary>
public class PUBLIC_CONST
{
    /// <summary>
    /// Main-board gear parts. WEAPON..NUMBER is the slot range of one gear page on the wire (the
    /// 12 slots of GameDefine.EEQUIP_POS_TYPE); CHEST is the part whose pick-up opens the new-gear box.
    /// </summary>
    public enum FIGHTPOWERGROW_PART_TYPE
    {
        FIGHTPOWERGROW_PART_TYPE_WEAPON = 0,
        FIGHTPOWERGROW_PART_TYPE_CHEST = 1,
        FIGHTPOWERGROW_PART_TYPE_NUMBER = (int)GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_MAX,
    }

    /// <summary>
    /// Item template types (BaseGoodsTemplate.m_iType), as in GameDefine.EITEM_TYPE.
    /// </summary>
    public enum WARE_TYPE
    {
        WARE_TYPE_TOWERDATA_ITEM = (int)GameDefine.EITEM_TYPE.ITEM_TYPE_MATERIAL,  //材料 11
        WARE_TYPE_CLOSING_CHEST = (int)GameDefine.EITEM_TYPE.ITEM_TYPE_PACKAGE,    //礼包 13
        WARE_TYPE_BLUEPRINTS = (int)GameDefine.EITEM_TYPE.ITEM_TYPE_FORMULA,       //配方 15
        WARE_TYPE_TOWER_NADA = (int)GameDefine.EITEM_TYPE.ITEM_TYPE_SHI_JI,        //事迹 20
    }
}
