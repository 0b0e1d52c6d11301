using UnityEngine;

/// <summary>
/// On the main camera of the new-player map (101). When the server ends its story (33020) the
/// screen fades out with the player held still until the map changes; Skip (CStroyBlack) or
/// leaving the map (BeforeEnterBar) ends it.
/// </summary>
public class SceneNewGuy : MonoBehaviour
{
	MovieCamera shots = new MovieCamera();
	bool m_bMovieMode = false;		// 剧情中
	int m_iDistribution;

	void LateUpdate()
	{
		shots.CameraMove();
	}

	void OnGUI()
	{
		shots.Render();
	}

	// bShots: only while camera shots play (what Skip can stop); otherwise the whole story
	public bool IsMovieMode(bool bShots)
	{
		return bShots ? shots.GetBeInMovie() : m_bMovieMode;
	}

	public void EscToQuitMovie()
	{
		if (shots.GetBeInMovie())
		{
			shots.StopMovie();
		}
	}

	public void SetEndOfTheScene(int distributionNumber)
	{
		m_iDistribution = distributionNumber;
		Debug.Log("新手剧情结束: " + m_iDistribution);
		m_bMovieMode = true;
		GetComponent<CUserControl>().enabled = false;
		if (CUnitManager.Inst()._MyPlayer != null)
		{
			CUnitManager.Inst()._MyPlayer.SetCanControl(false);
		}
		shots.Add(1500, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ShotState.EShotState_FadeOut, 60f, 60f);
		shots.StartMovie(transform, AfterEndOfTheScene, 60f);
	}

	void AfterEndOfTheScene()
	{
		m_bMovieMode = false;
		GetComponent<CUserControl>().enabled = true;
		if (CUnitManager.Inst()._MyPlayer != null)
		{
			CUnitManager.Inst()._MyPlayer.SetCanControl(true);
		}
	}

	// 进入酒吧前: the new-player map is left
	public void BeforeEnterBar()
	{
		EscToQuitMovie();
	}
}
