/// <summary>
/// One row of the clothes table (DataManager.LoadClothesData): an outfit's model parts and the
/// life attributes it gives while worn.
/// </summary>
public class ClothesData
{
    public int m_iKeyID;
    public string m_sName = string.Empty;
    public string m_sDescription = string.Empty;
    public int m_iIcoID;
    public int m_iBodyID;
    public int m_iTextureID;
    public int m_iHeadID;
    public int m_iDiplomacy;
    public int m_iLucky;
    public int m_iVitality;
    public int m_iKnowledge;
}
