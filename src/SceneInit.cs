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
		// 开场动画 (it takes control away again until it ends)
		OpeningMovie movie = GetComponent<OpeningMovie>();
		if (movie != null)
		{
			movie.StartOpeningMovie();
		}
	}
}
