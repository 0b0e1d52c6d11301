using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The goods lists of the mall and the NPC stores. A request clears the list it refills and keeps
/// the callback that the reply handler (21027 → m_Del, 21087 → m_HomeDel) runs once the list is
/// complete.
/// </summary>
public class ShopData
{
    public delegate void del();

    public List<CShopGoodsData> ShopDataList = new List<CShopGoodsData>();
    public List<CHomeShopGoodsData> HomeShopDataList = new List<CHomeShopGoodsData>();

    //查询的标签（商城页签或商店类型），1为商城首页
    public int m_iLabelType = 0;
    public string m_sRechargePresentation = string.Empty;     //充值礼包介绍
    public uint m_iFlashSaleStartTime = 0;                    //限时售开始时间
    public uint m_iFlashSaleEndTime = 0;                      //限时售结束时间

    public del m_Del;
    public del m_HomeDel;

    private ShopData()
    {
    }

    static ShopData self = null;
    public static ShopData Inst()
    {
        if (self == null)
        {
            self = new ShopData();
        }
        return self;
    }

    /// <summary>
    /// 请求商城首页数据 (41068)
    /// </summary>
    public void UpdateShopDataList(del callback)
    {
        m_iLabelType = 1;
        m_HomeDel = callback;
        HomeShopDataList.Clear();

        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_FIRST_PAGE_DATA);
        msg.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(msg);
    }

    /// <summary>
    /// 请求某标签（商城页签或商店类型）的商品数据 (41018)
    /// </summary>
    public void UpdateShopDataList(int labelType, del callback)
    {
        m_iLabelType = labelType;
        m_Del = callback;
        ShopDataList.Clear();

        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_STORE_DATA);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('i', labelType);
        GameGlobal.SendMsg(msg);
    }

    /// <summary>
    /// 购买 (41019): from the list last requested; the reply is 21029.
    /// </summary>
    public void Buy(int itemType, int templateID, uint num, uint price, int priceType)
    {
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_BUY_STORE_DATA);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('i', m_iLabelType);
        msg.Push('i', itemType);
        msg.Push('i', templateID);
        msg.Push('I', num);
        msg.Push('I', price);
        msg.Push('i', priceType);
        GameGlobal.SendMsg(msg);
    }

    /// <summary>
    /// Orders the goods by priority, lowest first; equal priorities keep the server's order.
    /// </summary>
    public void SortWare()
    {
        ShopDataList = ShopDataList.OrderBy(goods => goods.m_yPriority).ToList();
    }

    public ClothesData GetClothesData(int templateID)
    {
        return DataManager.Inst().GetClothesDataByKey(templateID);
    }

    public WeaponShapeData GetWeaponShapeData(int templateID)
    {
        return DataManager.Inst().GetWeaponShapeDataByKey(templateID);
    }
}
