/*
 * Holds a clothes item id with its template, icon and new flag; UpdateTemplate fetches the
 * template from DataManager and only logs when none is found, leaving clothesTemp null.
 */
using UnityEngine;

public class CClothes
{
    public int m_iItemID;
	public ClothesData clothesTemp;
	public Sprite ico;
    public bool m_bIsNew;

    public CClothes()
    {

    }
    public void UpdateTemplate()
    {
        clothesTemp = DataManager.Inst().GetClothesDataByKey(m_iItemID);
        if (null == clothesTemp)
        {
            Debug.Log("服装:" + m_iItemID + "  模板数据下载失败");
			return;
        }
    }
}
