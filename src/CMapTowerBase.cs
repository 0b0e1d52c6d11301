/*
 * Registers this transform in CHomeManager's tower base map under buildIndex at Start, destroying
 * the object when the index is unset or already taken.
 */
using UnityEngine;

public class CMapTowerBase : MonoBehaviour {

	public int buildIndex = -1;
	private void Start () 
	{
		if (buildIndex == -1 || CHomeManager.Inst().m_iTowerBaseMap.ContainsKey(buildIndex))
		{
			Debug.Log("CMapTowerBase Error Destroyed : " + transform.name +" , buildIndex: "+buildIndex);
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			CHomeManager.Inst().m_iTowerBaseMap.Add(buildIndex,transform);
		}
	}
}
