/// <summary>
/// Fields shared by goods table rows.
/// </summary>
public class BaseGoodsTemplate
{
    // ID
    public int m_iKeyID;
    // 图标
    public int m_iIcoID;
    // 名字
    public string m_sName;
    // 说明
    public string m_sDescription;
    // 编辑器 ，外型ID
    public int m_iSkillID;
    // 类型
    public int m_iType;
    // 品质
    public int m_iQuality;
    // 销售价
    public int m_iSellPrice;
    // 是否作随机
    public bool m_bRnd;

    /// <summary>
    /// Returns this same instance, typed as the base goods template.
    /// </summary>
    public virtual BaseGoodsTemplate GetSelf_BaseGoods()
    {
        return this;
    }
}
