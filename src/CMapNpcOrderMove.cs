/*
 * Walks the NPC through posList in order, starting a new pass once per spaceSec slot of server
 * time, and chains each leg through CMapNpc's arrival callback.
 */
using UnityEngine;

public class CMapNpcOrderMove : MonoBehaviour {
	public int spaceSec = 10;
	public float speed = 2.0f;
	public Vector3[] posList;
	
	private CMapNpc _mapNpc = null;
	
	private uint _justTime = 10;
	private int _justIndex = -1;
	
	// Use this for initialization
	void Start () 
	{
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
			BeginOrderMove();
		}
	}
	
	private void BeginOrderMove()
	{
		if (posList == null || posList.Length == 0) 
		{
			return;
		}
		//
		if (_justIndex != -1) 
		{
			return;
		}
		//
		_mapNpc.SetArrivedCallBack (WhenArriedPoint);
		_mapNpc.SetSpeed (speed);
		WhenArriedPoint (); 
	}
	
	private bool WhenArriedPoint()
	{
		// Advances to the next point; after the last one it resets to -1 and returns true.
		_justIndex++;
		if (_justIndex >= posList.Length) 
		{
			_justIndex = -1;
			return true;
		}
		else 
		{
			_mapNpc.BeginMove (posList [_justIndex]);
			return false;
		}
	}
}
