/*
 * Singleton that applies one weather preset to a camera and directional light supplied by the
 * caller. StartWeather checks its inputs, stores the camera and light in two fields, then
 * dispatches on the weather type. The snow and rain presets request an effect mesh by name and
 * finish in a callback that clones it and attaches it under the camera at a fixed local pose;
 * every such callback except small rain also recolours the camera background and the light. The
 * three sun presets set only the light's colour and intensity, and they do it at once.
 */
using UnityEngine;

public class CWeather {

	private CWeather(){}
	private static CWeather _self = null; 
	/// <summary>
	/// Creates the instance on the first call. Because the constructor is private, every caller
	/// shares this one object and therefore the same camera and light fields.
	/// </summary>
	public static CWeather Inst()
	{
		if (_self == null)
		{
			_self = new CWeather();
		}
		
		return _self;
	}

	public enum _WeatherType
	{
		Weather_Null			=0,//无天气
		Weather_BigSnow			=1,//大雪
		Weather_MiddleSnow		=2,//中雪
		Weather_NightRain		=3,//雷雨夜
		Weather_SmallRain		=4,//小雨
		Weather_SmallSun		=5,//小日头
		Weather_BigSun			=6,//中日头
		Weather_XiSun			=7,//大日头
	}
	
	/// <summary>
	/// Set by StartWeather and read by the presets. They keep their values until ClearWeather runs
	/// or a later valid StartWeather replaces them.
	/// </summary>
	private Camera _mainCamera;
	private GameObject _DirectionalLight;

	public void StartWeather(_WeatherType wType, Camera mainCamera, GameObject dirLight)
	{
		// Weather_Null returns before the argument check, so passing null camera and light with no
		// weather logs nothing and leaves the stored fields as they were.
		if (wType == _WeatherType.Weather_Null)
			return;
		if (mainCamera == null || mainCamera.transform == null || dirLight == null)
		{
			Debug.Log("播放天气效果失败, 数据错误");
			return;
		}
		// Stored before the switch because the sun presets use _DirectionalLight immediately, and
		// the mesh callbacks read both fields whenever the load completes.
		_mainCamera = mainCamera;
		_DirectionalLight = dirLight;
		
		Debug.Log("weather :"+wType);
		// A value outside the enum matches no case, so only the log line above runs, but the
		// fields have already been overwritten.
		switch (wType) {
		case _WeatherType.Weather_BigSnow:
			LoadBigSnow();
			break;
		case _WeatherType.Weather_MiddleSnow:
			LoadMiddleSnow();
			break;
		case _WeatherType.Weather_NightRain:
			LoadNightRain();
			break;
		case _WeatherType.Weather_SmallRain:
			LoadSmallRain();
			break;
		case _WeatherType.Weather_SmallSun:
			LoadSmallSun();
			break;
		case _WeatherType.Weather_BigSun:
			LoadBigSun();
			break;
		case _WeatherType.Weather_XiSun:
			LoadXiSun();
			break;
		}
	}

	public void ClearWeather()
	{
		_mainCamera = null;
		_DirectionalLight = null;
		
	}
	
	/// <summary>
	/// 大雪
	/// </summary>
	private void LoadBigSnow()
	{
		// Loading is asynchronous; the callback reads _mainCamera and _DirectionalLight when it
		// runs, so ClearWeather before it fires makes it do nothing.
		GameGlobal.g_res.Load_Mesh("effect_"+ 100001, OnBigSnow);
	}
	void OnBigSnow(ResObj obj)
	{
		if (_mainCamera == null || _DirectionalLight == null)
			return;
		GameObject go = GameGlobal.g_res.GetMeshClone(obj);
		ParticleEmitter pe = go.transform.GetComponent("ParticleEmitter") as ParticleEmitter;
		if (pe != null)
		{
			// Min and max emission are equal, so the emission rate does not vary. The downward
			// world velocity of -5.5 sets the fall speed, and rndVelocity adds random spread on
			// top of it.
			pe.minSize = 0.08f;
			pe.maxSize = 0.1f;
			pe.minEnergy = 2;
			pe.maxEnergy = 3;
			pe.minEmission = 100;
			pe.maxEmission = 100;
			pe.worldVelocity = new Vector3(0, -5.5f, 0);
			pe.rndVelocity = new Vector3(0.3f, 3, 1.1f);
		}
		// Parenting to the camera makes the effect follow the view, so the local offset of 3 ahead
		// and about 2.6 up keeps it in front of the camera.
		go.transform.parent = _mainCamera.transform;
		go.transform.localPosition = new Vector3(0f, 2.591794f, 3f);
		go.transform.localRotation = Quaternion.Euler(new Vector3(-0.141067f, -0.7127779f, 0.1499666f));
		go.SetActive(true);
		_mainCamera.backgroundColor = new Color(0.92f, 0.98f, 1f, 0.01f);
		
		Light light = _DirectionalLight.GetComponent("Light") as Light;
		if (light != null)
		{
			light.color = new Color(0.78f, 0.83f, 0.84f, 1f);
		}
	}
	
	/// <summary>
	/// 中雪
	/// </summary>
	private void LoadMiddleSnow()
	{
		GameGlobal.g_res.Load_Mesh("effect_"+ 100001, OnMiddleSnow);
	}
	/// <summary>
	/// Uses the same asset, pose, background and light as OnBigSnow. Only the emitter differs:
	/// emission is 50 instead of 100, fall speed is -4.5 instead of -5.5, and random z spread is
	/// 5.1 instead of 1.1.
	/// </summary>
	void OnMiddleSnow(ResObj obj)
	{
		if (_mainCamera == null || _DirectionalLight == null)
			return;
		GameObject go = GameGlobal.g_res.GetMeshClone(obj);
		ParticleEmitter pe = go.transform.GetComponent("ParticleEmitter") as ParticleEmitter;
		if (pe != null)
		{
			pe.minSize = 0.08f;
			pe.maxSize = 0.1f;
			pe.minEnergy = 2;
			pe.maxEnergy = 3;
			pe.minEmission = 50;
			pe.maxEmission = 50;
			pe.worldVelocity = new Vector3(0, -4.5f, 0);
			pe.rndVelocity = new Vector3(0.3f, 3, 5.1f);
		}
		go.transform.parent = _mainCamera.transform;
		go.transform.localPosition = new Vector3(0f, 2.591794f, 3f);
		go.transform.localRotation = Quaternion.Euler(new Vector3(-0.141067f, -0.7127779f, 0.1499666f));
		go.SetActive(true);
		_mainCamera.backgroundColor = new Color(0.92f, 0.98f, 1f, 0.01f);
		
		Light light = _DirectionalLight.GetComponent("Light") as Light;
		if (light != null)
		{
			light.color = new Color(0.78f, 0.83f, 0.84f, 1f);
		}
	}
	
	/// <summary>
	/// 雷雨夜
	/// </summary>
	private void LoadNightRain()
	{
		GameGlobal.g_res.Load_Mesh("effect_"+ 100002, OnNightRain);
	}
	/// <summary>
	/// Uses the same asset and pose as OnSmallRain. It also darkens the background to 0.286 grey
	/// and the light to near black (0.015); OnSmallRain leaves both unchanged.
	/// </summary>
	void OnNightRain(ResObj obj)
	{
		if (_mainCamera == null || _DirectionalLight == null)
			return;
		GameObject go = GameGlobal.g_res.GetMeshClone(obj);
		ParticleEmitter pe = go.transform.GetComponent("ParticleEmitter") as ParticleEmitter;
		if (pe != null)
		{
		}
		go.transform.parent = _mainCamera.transform;
		go.transform.localPosition = new Vector3(0f, 1f, 3f);
		go.transform.localRotation = Quaternion.Euler(new Vector3(-0.1817033f, -0.1817033f, 0.1733814f));
		go.SetActive(true);
		
		_mainCamera.backgroundColor = new Color(0.286f, 0.286f, 0.286f, 0.01f);
		
		Light light = _DirectionalLight.GetComponent("Light") as Light;
		if (light != null)
		{
			light.color = new Color(0.015f, 0.015f, 0.015f, 1f);
		}
	}
	
	/// <summary>
	/// 小雨
	/// </summary>
	private void LoadSmallRain()
	{
		GameGlobal.g_res.Load_Mesh("effect_"+ 100002, OnSmallRain);
	}
	void OnSmallRain(ResObj obj)
	{
		if (_mainCamera == null || _DirectionalLight == null)
			return;
		GameObject go = GameGlobal.g_res.GetMeshClone(obj);
		ParticleEmitter pe = go.transform.GetComponent("ParticleEmitter") as ParticleEmitter;
		if (pe != null)
		{
		}
		go.transform.parent = _mainCamera.transform;
		go.transform.localPosition = new Vector3(0f, 1f, 3f);
		go.transform.localRotation = Quaternion.Euler(new Vector3(-0.1817033f, -0.1817033f, 0.1733814f));
		go.SetActive(true);
	}
	
	/// <summary>
	/// 小日头
	/// </summary>
	private void LoadSmallSun()
	{
		// Runs synchronously inside StartWeather, and _DirectionalLight is non-null here because
		// StartWeather checked it. The three sun presets differ only in colour and in intensity:
		// 0.45, 0.98 and 0.72.
		Light light = _DirectionalLight.GetComponent("Light") as Light;
		if (light != null)
		{
			light.color = new Color(0.976f, 0.827f, 0.67f, 1f);
			light.intensity = 0.45f;
		}
	}
	
	/// <summary>
	/// 中日头
	/// </summary>
	private void LoadBigSun()
	{
		Light light = _DirectionalLight.GetComponent("Light") as Light;
		if (light != null)
		{
			light.color = new Color(0.992f, 0.815f, 0.627f, 1f);
			light.intensity = 0.98f;
		}
	}
	
	/// <summary>
	/// 大日头
	/// </summary>
	private void LoadXiSun()
	{
		Light light = _DirectionalLight.GetComponent("Light") as Light;
		if (light != null)
		{
			light.color = new Color(0.972f, 0.58f, 0.164f, 1f);
			light.intensity = 0.72f;
		}
	}
}
