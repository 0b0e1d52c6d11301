/// <summary>
/// One goods entry of the mall or an NPC store (21027); the price is m_uPrice * m_fDiscount.
/// </summary>
public class CShopGoodsData
{
    public int m_iGoodsID;          //模板ID
    public int m_iItemType;         //1武器 2衣服 11-16物品
    public uint m_uPrice;
    public float m_fDiscount = 1f;
    public byte m_yPriority;
    public int m_iLabelType;
    public int m_iLabelID;
    public string m_sDescribe = string.Empty;
    public bool m_bIsHomeShow;
    public int m_iPriceType;        //GameDefine.ESHOP_PRICE_TYPE
    public int m_iNum;              //剩余可购买数
}

/// <summary>
/// A goods entry of the mall's first page (21087), with the page section it belongs to.
/// </summary>
public class CHomeShopGoodsData : CShopGoodsData
{
    public int m_iLabelOf;
}
