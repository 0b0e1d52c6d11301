// The home scene's map units (gamescene_91), as the editor had placed them: the plots that CMapUnitClick registers by
// buildIndex (plants or a tower, each with its build point "pos") and the steward that opens the home panel; all
// within reach (8) of the start point (25, 25). UnitTap stands in for the touch on a map unit that Unity raycast.
using UnityEngine;
using UnityEngine.EventSystems;

public static class HomeScene
{
	public static void Build()
	{
		Unit(9100, -1, GameDefine.EHOMEBUILD_TYPE.HOMEBUILD_MAX, new Vector3(25, 0, 22)).GetComponent<CMapUnitClick>()._openUI = CMapUnitClick.EMAPUNITCLICK_OPEN_UI.MAPUNITCLICK_OPEN_UI_HomeMge;
		Unit(9101, 0, GameDefine.EHOMEBUILD_TYPE.HOMEBUILD_PLANT, new Vector3(28, 0, 25));
		Unit(9102, 1, GameDefine.EHOMEBUILD_TYPE.HOMEBUILD_TOWER, new Vector3(22, 0, 25));
		Unit(9103, 2, GameDefine.EHOMEBUILD_TYPE.HOMEBUILD_PLANT, new Vector3(25, 0, 28));
	}

	static GameObject Unit(int id, int buildIndex, GameDefine.EHOMEBUILD_TYPE type, Vector3 pos)
	{
		GameObject go = new GameObject("mapunit_" + id);
		go.transform.position = pos;
		CMapUnitClick click = go.AddComponent<CMapUnitClick>();
		click.mapUnitID = id;
		click.buildIndex = buildIndex;
		click._UIType = type;
		if (buildIndex >= 0)
		{
			GameObject at = new GameObject("pos");
			at.transform.SetParent(go.transform, false);
			click.buildPos = at.transform;
		}
		go.AddComponent<UnitTap>();
		return go;
	}
}

// a tap on a map unit, as CMyPlayer.Control_Click passes it on (CUnitManager.ClickMapUnit) when not fighting
public class UnitTap : MonoBehaviour, IPointerClickHandler
{
	public void OnPointerClick(PointerEventData eventData)
	{
		if (CHomeManager.Inst().GetHomeState() != CHomeManager.HOME_STATE.FIGHT) GetComponent<CMapUnitClick>().OnMapUnitClick();
	}
}
