/*
 * Shows a plant's growth stages cumulatively: build alone, then build plus grow, then all three.
 * Stages that are not assigned are skipped. Start runs the toon shader check on each assigned
 * stage once.
 */
using UnityEngine;

public class CMapPlant : MonoBehaviour 
{
	public Transform Plant_build;
	public Transform Plant_grow;
	public Transform Plant_finish;
	
	// Use this for initialization
	void Start () 
	{
		if (Plant_build != null) 
		{
			GameApi.ToonShader_check(Plant_build, 1.0f, 0.002f);
		}
		
		if (Plant_grow != null) 
		{
			GameApi.ToonShader_check(Plant_grow, 1.0f, 0.002f);
		}
		
		if (Plant_finish != null) 
		{
			GameApi.ToonShader_check(Plant_finish, 1.0f, 0.002f);
		}
	}
	
	public void ShowPlant_build()
	{
		if (Plant_build != null) 
		{
			Plant_build.gameObject.SetActive(true);
		}
		
		if (Plant_grow != null) 
		{
			Plant_grow.gameObject.SetActive(false);
		}
		
		if (Plant_finish != null) 
		{
			Plant_finish.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The build stage stays visible under the grow stage.
	/// </summary>
	public void ShowPlant_grow()
	{
		if (Plant_build != null) 
		{
			Plant_build.gameObject.SetActive(true);
		}
		
		if (Plant_grow != null) 
		{
			Plant_grow.gameObject.SetActive(true);
		}
		
		if (Plant_finish != null) 
		{
			Plant_finish.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// All three stages are shown together.
	/// </summary>
	public void ShowPlant_finish()
	{
		if (Plant_build != null) 
		{
			Plant_build.gameObject.SetActive(true);
		}
		
		if (Plant_grow != null) 
		{
			Plant_grow.gameObject.SetActive(true);
		}
		
		if (Plant_finish != null) 
		{
			Plant_finish.gameObject.SetActive(true);
		}
	}
}
