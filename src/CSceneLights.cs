using UnityEngine;

/// <summary>
/// A scene light that EffectManager switches on and off with the others (ChangeLightOn).
/// </summary>
public class CSceneLights : MonoBehaviour
{
	int m_iKey = -1;

	void Start()
	{
		m_iKey = EffectManager.Inst().AddLights(this);
	}

	void OnDestroy()
	{
		EffectManager.Inst().DelLights(m_iKey);
	}
}
