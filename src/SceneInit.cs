using UnityEngine;

/// <summary>
/// On the main camera of a map scene. When the player's model is in (CMyPlayer.OnInitMasterOK),
/// the scene starts: the player gets control and the map's opening movie plays on its first visit.
/// </summary>
public class SceneInit : MonoBehaviour
{
	public void StartTheScene()
	{
		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		if (player != null)
		{
			player.OnAfterSceneInit();
		}
		// 开场动画 of a dungeon (it takes control away again until it ends)
		OpeningMovie movie = GetComponent<OpeningMovie>();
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
