/*
 * Once per spaceSec slot of server time, picks a random point from posList and, optionally, a
 * random speed from speedList, seeded by the server time, and sends the NPC there.
 */
using UnityEngine;

public class CMapNpcRandomMove : MonoBehaviour {
	public int spaceSec = 10;
	public Vector3[] posList;
	public float[] speedList;
	
	private CMapNpc _mapNpc = null;
	
	private uint _justTime = 10;
	
	// Use this for initialization
	void Start () {
	
		// spaceSec is raised to at least 10 seconds.
		if (spaceSec < 10) 
		{
			spaceSec = 10;
		}
		//
		_mapNpc = gameObject.transform.GetComponent("CMapNpc") as CMapNpc;
	}
	
	void Update () 
	{
		if (GameGlobal.g_main == null || _mapNpc == null) 
		{
			return;
		}
		uint utcTime = GameGlobal.g_main.GetServerUTCTime ();
		uint justTime = utcTime / (uint)spaceSec;
		if (justTime > _justTime) 
		{
			_justTime = justTime;
			RandomMove(utcTime);
		}
	}
	
	private void RandomMove(uint utcTime)
	{
		if (posList == null || posList.Length == 0) 
		{
			return;
		}

		// The seed comes from the server second, and the speed draw follows the point draw from
		// the same seed.
		TimeRundom.Random_Seed (utcTime);
		int index = TimeRundom.Random_Int(0, posList.Length - 1);
		Vector3 pos = posList [index];
		//
		float speed = 2.0f;
		if (speedList != null && speedList.Length > 0) 
		{
			index = TimeRundom.Random_Int(0, speedList.Length - 1);
			speed = speedList [index];
		}

		_mapNpc.SetSpeed (speed);
		_mapNpc.BeginMove (pos);
	}
}
