/*
 * Spawns an NPC from a hidden template at this object's pose and registers it with CHomeManager,
 * subject to a home-level requirement. When the NPC's model finishes loading, a copy of
 * farmer_click carrying the IDs is attached to it. StartMove walks the NPC through posList one
 * point at a time through CMapNpc's arrival callback and removes it after the last point.
 * WorkFinished instead stops the NPC and returns it to this object's pose.
 */
using UnityEngine;

public class CMapFarmers : MonoBehaviour {
    public int mapUnitID = 0;
    public int farmerTmpID = 0;
    public int homeLvl = 0;     //显示该农夫需要的庄园等级  0：不需要
    public Transform farmer_click;
    public Transform farmer_unit;
    public Vector3[] posList;
    public string[] speakWhenHired;
    public float speed = 1.2f;

    private int          _justIndex = -1;
    private CMapNpc      _mapNpc = null;
    private bool         _bInitOk = false;
    
    private void Start()
    {
		if (mapUnitID == 0 || farmerTmpID == 0 || farmer_click == null || farmer_unit == null)
        {
            Debug.Log("CMapFarmers error 00000");
            GameObject.Destroy(this.gameObject);
            return;
        }
        // The templates stay hidden; only the clones below are shown.
        farmer_click.gameObject.SetActive(false);
        farmer_unit.gameObject.SetActive(false);

        if (homeLvl > 0)
        {
            // Missing user data counts as failing the level requirement. Returning here spawns
            // nothing and leaves the farmer unregistered.
            if (GameGlobal.g_userData == null || GameGlobal.g_userData != null && GameGlobal.g_userData.GetHomeLv() < homeLvl)
            {
                return;
            }
        }
        
        GameObject clone = GameObject.Instantiate(farmer_unit.gameObject) as GameObject;
		if (clone == null)
		{
			return;
		}
		// Parenting the clone, zeroing its local pose and unparenting it copies this object's
		// world position and rotation while leaving the clone at the scene root.
		clone.transform.parent = this.transform;
		clone.transform.localPosition = Vector3.zero;
		clone.transform.localRotation = Quaternion.Euler(Vector3.zero);
		clone.transform.parent = null;
		_mapNpc = clone.transform.GetComponent("CMapNpc") as CMapNpc;
		if (_mapNpc == null)
		{
            Debug.Log("CMapFarmers _mapNpc null.");
            return;
		}
		_mapNpc.mapUnitID = this.mapUnitID;
		// The click object is attached only after the model has loaded, in OnMapNpcLoadOK.
		_mapNpc.SetLoadModelOkCallBack(this.OnMapNpcLoadOK);
        clone.SetActive(true);

        CHomeManager.Inst().AddMapFarmer(this);
        // OnDestroy removes the farmer from CHomeManager only when this registration happened.
        _bInitOk = true;
    }

    void OnDestroy()
    {
        _mapNpc = null;
        if (_bInitOk)
        {
            CHomeManager.Inst().DelMapFarmer(farmerTmpID);
        }
    }

    private void OnMapNpcLoadOK()
    {
        GameObject clone = GameObject.Instantiate(farmer_click.gameObject) as GameObject;
        if (clone == null)
		{
			return;
		}
		clone.transform.parent = _mapNpc.gameObject.transform;
		// The clone keeps the template's local offset, which is now relative to the NPC.
		clone.transform.localPosition = farmer_click.localPosition;
		clone.transform.localRotation = Quaternion.Euler(Vector3.zero);

        CMapUnitClick unit = clone.transform.GetComponent("CMapUnitClick") as CMapUnitClick;
		if (unit == null)
		{
            Debug.Log("CMapFarmers CMapUnitClick null.");
            return;
		}
        unit.mapUnitID = this.mapUnitID;
        unit.farmerTmpID = this.farmerTmpID;
        if (_mapNpc != null)
        {
            unit.farmerModelID = _mapNpc.NpcModelID;
        }
        clone.SetActive(true);
    }

    public void StartMove()
    {
        if (_mapNpc == null)
        {
            return;
        }
        if (posList == null || posList.Length == 0)
        {
            return;
        }

        // Restarting from -1 means the call below advances the index to 0.
        _justIndex = -1;

        _mapNpc.SetArrivedCallBack(this.WhenArriedPoint);
        _mapNpc.SetSpeed(speed);
        // Called directly once to issue the first BeginMove; later calls come from CMapNpc on each
        // arrival.
        WhenArriedPoint();

        CMapNpcSpeak ns = _mapNpc.transform.transform.GetComponent("CMapNpcSpeak") as CMapNpcSpeak;
        if (ns != null)
        {
            // Ambient speech is off while walking and is turned back on in WorkFinished.
            ns.SetSpeak(false);
        }
        if (speakWhenHired != null && speakWhenHired.Length > 0)
        {
            CMapNpcInfo npcInfo = _mapNpc.GetNpcInfo();
            if (npcInfo == null)
            {
                return;
            }
            CMapUnit u = npcInfo.GetMapUnit();
            if (u == null)
            {
                return;
            }
            // Random.Range with int arguments excludes the upper bound, so any index from 0 to
            // Length - 1 can be picked. An empty entry shows no bubble.
            string s = speakWhenHired[Random.Range(0, speakWhenHired.Length)];
            if (s == string.Empty)
            {
                return;
            }
            CChatBubbles.Inst().ShowChatBubbles(u.m_iUnitID, u.GetPosition_Name(), s, 5000, 0);
        }
    }
    /// <summary>
    /// CMapNpc reads the return value: false keeps the NPC in move state toward the point just
    /// issued, and true makes it stop. Example with three points: calls advance the index to 0, 1
    /// and 2, and the fourth call finds 3 &gt;= 3, destroys the NPC after 0.1 s and returns true.
    /// </summary>
    private bool WhenArriedPoint()
    {
        if (_mapNpc == null)
        {
            return true;
        }

        _justIndex++;
        if (_justIndex >= posList.Length)
        {
            _justIndex = -1;
            GameObject.Destroy(_mapNpc.gameObject,0.1f);
            // With _mapNpc null, StartMove and WorkFinished do nothing afterwards.
            _mapNpc = null;
            return true;
        }
        _mapNpc.BeginMove(posList[_justIndex]);
        return false;
    }

    public void WorkFinished()
    {
        if (_mapNpc == null)
        {
            return;
        }
        _justIndex = -1;
        _mapNpc.StopMove();

        // Uses the same parent-and-unparent step as Start to put the NPC back at this object's
        // pose.
        _mapNpc.transform.parent = this.transform;
        _mapNpc.transform.localPosition = Vector3.zero;
        _mapNpc.transform.localRotation = Quaternion.Euler(Vector3.zero);
        _mapNpc.transform.parent = null;

        CMapNpcSpeak ns = _mapNpc.transform.transform.GetComponent("CMapNpcSpeak") as CMapNpcSpeak;
        if (ns != null)
        {
            ns.SetSpeak(true);
        }
        
        CMapNpcInfo info = _mapNpc.GetNpcInfo();
        if (info != null)
        {
            // Lets the NPC info react to the position jump.
            info.OnPositionChange();
        }
    }
}
