using UnityEngine;

/// <summary>
/// Scene objects whose colour follows day and night (CSkyManager.IsDayTime). CSkyManager reaches
/// the one of the current scene through _sceneColor.
/// </summary>
public class CSceneColorChange : MonoBehaviour
{
	public Renderer[] m_renderers;
	public Color m_dayColor = Color.white;
	public Color m_nightColor = Color.white;

	void Start()
	{
		CSkyManager.Inst()._sceneColor = this;
		ChangeColor();
	}

	void OnDestroy()
	{
		if (CSkyManager.Inst()._sceneColor == this)
		{
			CSkyManager.Inst()._sceneColor = null;
		}
	}

	public void ChangeColor()
	{
		if (m_renderers == null)
		{
			return;
		}
		Color col = CSkyManager.Inst().IsDayTime() ? m_dayColor : m_nightColor;
		foreach (Renderer r in m_renderers)
		{
			if (r != null)
			{
				r.material.SetColor("_Color", col);
			}
		}
	}
}
