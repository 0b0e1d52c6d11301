using UnityEngine;

/// <summary>
/// On the main camera of a map scene. When the player's model is in (CMyPlayer.OnInitMasterOK),
/// the scene starts: the player gets control and the map's opening movie plays on its first visit.
/// </summary>
public class SceneInit : MonoBehaviour
{
	bool m_bStarted = false;

	public void StartTheScene()
	{
		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		OpeningMovie movie = GetComponent<OpeningMovie>();
		if (player != null && (movie == null || !movie.BeInMovie()))
		{
			player.OnAfterSceneInit();
		}
		// a cached model loads at once, and the player's is loaded twice (CPlayer.LoadEmptyModelDone, then
		// CUnitManager.CheckScreenUnitNumMax), each load taking control away: a later call only gives it back
		if (m_bStarted)
		{
			return;
		}
		m_bStarted = true;
		// 开场动画 of a dungeon (it takes control away again until it ends)
		if (movie != null && GameMap.IsInMap_fb())
		{
			movie.StartOpeningMovie();
		}
		// what waited for the player: a town's own windows (first charge, sign-in, the be-strong guide after a
		// lost fight) and a tutorial that a task asked for before the player was in (kept for GoOn)
		GameApi.MoveSceneSelfShowUi();
		CNewGuide.Inst().GoOn();
	}
}
