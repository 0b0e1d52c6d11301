/*
 * Creates a map unit for a scene object that has no model, with localized name and guild text and
 * this transform as its head anchor, and destroys that unit together with the object.
 */
using UnityEngine;

public class CMapEmptyUnit : MonoBehaviour
{
    public int mapUnitID = 0;
    public string MyName = string.Empty;
    public string GuildName = string.Empty;


    private CMapUnit myUnit = null;

    void Start()
    {
        // A zero ID or an empty name removes the object at once.
        if (mapUnitID == 0 || MyName == string.Empty)
        {
            Debug.Log("CMapEmptyUnit No content.");
            GameObject.Destroy(this.gameObject);
            return;
        }

        myUnit = new CMapUnit();
        myUnit.m_iUnitID = mapUnitID;
        MyName = DataManager.Inst().GetGameTextByKey(MyName);
        GuildName = DataManager.Inst().GetGameTextByKey(GuildName);
        myUnit.SetName(MyName);
        myUnit.SetGuild(GuildName);
        myUnit.m_headTransform = this.transform;
        myUnit.InitMapUnit();
    }

    void OnDestroy()
    {
        if (myUnit != null)
        {
            myUnit.Destroy();
        }
        myUnit = null;
    }
}
