/*
 * Drives a single shared loading screen. Show picks a background, logo and random tip, resets the
 * lights, and sets m_bEnable so further Show calls do nothing until Close. Loaders push a target
 * percentage through SetRadio. OnUpdate moves a separate displayed value one step per timer expiry
 * toward that target and passes it to LightOpen. LightOpen writes the percent text, sizes the mask
 * within the current 20-percent segment and lights one lamp per segment reached. IsProgressOk
 * reports when the displayed value, not the target, reaches 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class CLoadingProgress : CUIObject
{
    private CLoadingProgress()
    {
        m_sObjectName = "loadingprogress";
        m_iConstOrder = 32706;
        m_bIsDestroy = false;
    }

    private static CLoadingProgress self = null;
    /// <summary>
    /// Creates the one instance on the first call and returns it on later calls; the private
    /// constructor leaves no other way in.
    /// </summary>
    public static CLoadingProgress Inst()
    {
        if (self == null)
        {
            self = new CLoadingProgress();
        }
        return self;
    }

    /// <summary>
    /// Read by ShowBg to choose the background; Clear sets it back to false.
    /// </summary>
    public bool m_bIsInMove;
    /// <summary>
    /// Target percentage, held in 0..100 by SetRadio; CloseAllLight sets it back to 0.
    /// </summary>
    int m_iRadio = 0;

    GameObject Bg_Normal;
    GameObject Bg_Fuben;
    Image normal_logo;
    GameObject light1;
    GameObject light2;
    GameObject light3;
    GameObject light4;
    GameObject light5;
    Text tipsText;
    Text progressText;
    Text wifi;
    
    RectTransform progressMaskRect;
    /// <summary>
    /// Full mask width, read once in IniElement; LightOpen scales this stored value each time
    /// instead of the current mask size.
    /// </summary>
    float m_fProgressMaskWidth;
    Vector2 progressMaskShowVec = new Vector2();

    /// <summary>
    /// Displayed percentage; it rises by one per timer expiry in OnUpdate until it equals m_iRadio,
    /// and only CloseAllLight lowers it.
    /// </summary>
    int m_iLightRadio = 0;
    CTimer_OutOnce m_lightTimer = new CTimer_OutOnce();

    /// <summary>
    /// Keys passed to GetSystemTextByKey; GetRandomTips(false) picks one when the fuben background
    /// is shown.
    /// </summary>
    int[] FubenTipsList = new int[]
        {
            1047, 1048, 1049, 1050, 1051, 1052, 1053, 1054, 
            1178, 1179, 1180, 1181, 1182, 449, 686, 690,
            862, 951, 1140, 1141, 1229,
            1495, 1496, 1497, 1498, 1499, 1500, 1501, 1502, 1503, 1504, 1505
        };

    int[] NormalTipsList = new int[]
        {
            77, 78, 79, 80, 81, 82, 83, 84, 85, 86,
            87, 88, 89, 90, 91,
            107, 108, 109, 110, 111,112,113
        };

    bool m_bEnable = false;

    /// <summary>
    /// A null texture is ignored and the previous logo stays; the sprite covers the whole texture
    /// with a centred pivot.
    /// </summary>
    public void SetLogo(Texture2D Logo)
    {
        if (Logo == null)
        {
            return;
        }
        
        m_Logo = Sprite.Create(Logo,new Rect(0,0,Logo.width,Logo.height),new Vector2(0.5f,0.5f));
        
    }
    Sprite m_Logo;
    public Sprite GetLogo()
    {
        return m_Logo; 
    }

    public override void Show()
    {
        // Stops a second Show during a load from resetting progress that is already under way.
        if (m_bEnable)
            return;

        CUIManager.Inst().SetUIState(CUIManager.UIState.UIState_Loading);
        base.Show();
        ShowBg();
        // CloseAllLight zeroes both target and displayed values, so each load starts at 0%.
        CloseAllLight();

        m_bEnable = true;

        if (GameGlobal.g_main != null)
        {
            GameGlobal.g_main.UpdateLoadingProgress();
        }

        if (CUnitManager.Inst()._MyPlayer != null)
        {
            CUiShader.Inst().GrayTheScreen(false);
        }

        if (GameApi.IsWifi())
        {
            wifi.text = string.Empty;
        }
        else
        {
            wifi.text = PingyingToChinese.GetStartSceneLanguage("meiyouWIFI");
        }
    }

    /// <summary>
    /// Clearing m_bEnable is what lets the next Show run its setup again.
    /// </summary>
    public override void Close()
    {
        base.Close();
        CloseAllLight();
        m_bEnable = false;
    }

    public override void Clear()
    {
        base.Clear();
        m_bIsInMove = false;
    }

    /// <summary>
    /// Calls made while the window is hidden are dropped. Out-of-range values are clamped: 150
    /// stores 100 and -5 stores 0.
    /// </summary>
    public void SetRadio(int per, bool bfulash = false)
    {
        if (!IsVisible())
            return;


        if (per > 100)
        {
            m_iRadio = 100;
        }
        else if (per < 0)
        {
            m_iRadio = 0;
        }
        else
        {
            m_iRadio = per;
        }
    }

    public int GetRadio()
    {
        return m_iRadio;
    }

    public bool IsEnable()
    {
        return m_bEnable;
    }

    public void OnUpdate()
    {
        if (!IsVisible())
            return;

        // Nothing advances until the timer passes 10 since its last start, and it restarts after
        // each check. So going from 0 to a target of 30 takes 30 intervals.
        if (!m_lightTimer.TimeOut(10))
            return;

        if (m_iLightRadio < m_iRadio)
        {
            m_iLightRadio++;
            LightOpen(m_iLightRadio);
        }

        m_lightTimer.StartTimer();
    }

    /// <summary>
    /// Every lookup is relative to windowObject, but only a missing progress mask makes
    /// initialisation fail.
    /// </summary>
    protected override bool IniElement()
    {
		Bg_Normal		= CUiApi.FindGameObject("LoadingWindow/Loading_bg_normal",windowObject.transform);
		Bg_Fuben		= CUiApi.FindGameObject("LoadingWindow/Loading_bg_Fuben",windowObject.transform);
		normal_logo		= CUiApi.FindImage("LoadingWindow/Loading_bg_normalLogo",windowObject.transform);
		light1			= CUiApi.FindGameObject("LoadingWindow/Loading_light1",windowObject.transform);
		light2			= CUiApi.FindGameObject("LoadingWindow/Loading_light2",windowObject.transform);
		light3			= CUiApi.FindGameObject("LoadingWindow/Loading_light3",windowObject.transform);
		light4 			= CUiApi.FindGameObject("LoadingWindow/Loading_light4",windowObject.transform);
		light5 			= CUiApi.FindGameObject("LoadingWindow/Loading_light5",windowObject.transform);
		tipsText 		= CUiApi.FindText("LoadingWindow/Loading_Tips",windowObject.transform);
		progressText 	= CUiApi.FindText("LoadingWindow/Loading_progressText",windowObject.transform);
		wifi          	= CUiApi.FindText("LoadingWindow/Wifi",windowObject.transform);
				
		GameObject go = CUiApi.FindGameObject("LoadingWindow/Loading_progressMask",windowObject.transform);
		if(go == null)
		{
			Debug.Log("进度条 遮罩 加载失败");
			return false;
		}
		else
		{
			progressMaskRect = go.GetComponent<RectTransform>();
			m_fProgressMaskWidth = progressMaskRect.rect.width;
			progressMaskShowVec.x = m_fProgressMaskWidth;
			progressMaskShowVec.y = progressMaskRect.rect.height;
		}

        CloseAllLight();

        return true;
    }
    /// <summary>
    /// Values above 100 are ignored entirely, text included.
    /// </summary>
    void LightOpen(int Radio)
    {
        if (Radio > 100)
        {
            return;
        }
        progressText.text = Radio + "%";

        // The mask shows progress inside the current 20-percent segment. For 47, 47%20=7 and
        // 7/20=0.35 of full width. Exact multiples below 100, such as 40, give width 0 because
        // that segment's lamp is lit instead, and 100 gives full width.
        float radio = 0;
        if (Radio >= 100)
        {
            radio = 1;
        }
        else if (Radio % 20 != 0)
        {
            radio = (Radio % 20) * 1.0f / 20;
        }

        progressMaskShowVec.x = m_fProgressMaskWidth * radio;
        progressMaskRect.sizeDelta = progressMaskShowVec;

        // Lamps are only switched on here; CloseAllLight is what turns them off.
        if (Radio >= 20)
        {
            light1.SetActive(true);
        }

        if (Radio >= 40)
        {
            light2.SetActive(true);
        }

        if (Radio >= 60)
        {
            light3.SetActive(true);
        }

        if (Radio >= 80)
        {
            light4.SetActive(true);
        }

        if (Radio >= 100)
        {
            light5.SetActive(true);
        }
    }

    void ShowBg()
	{
		// The fuben look needs both m_bIsInMove set and GameMap.IsInMap_fb true; every other case
		// gets the normal background, logo and tips.
		if (!m_bIsInMove) {
			Bg_Normal.SetActive (true);
			ShowLogo();
			Bg_Fuben.SetActive (false);
			tipsText.text = GetRandomTips();
		} else {
			if (GameMap.IsInMap_fb()) {
				Bg_Normal.SetActive (false);
				normal_logo.gameObject.SetActive(false);
				Bg_Fuben.SetActive (true);
				tipsText.text = GetRandomTips (false);
			} else {
				Bg_Normal.SetActive (true);
				ShowLogo();
				Bg_Fuben.SetActive (false);
				tipsText.text =GetRandomTips ();
			}
		}
        

    }


    private string GetRandomTips(bool isnormal = true)
    {
        int index = 0;
        if (isnormal)
        {
            // Random.Range with int bounds excludes the upper bound, so the index stays in
            // 0..Length-1.
            index = Random.Range(0, NormalTipsList.Length);
            return DataManager.Inst().GetSystemTextByKey(NormalTipsList[index], string.Empty);
        }
        else
        {
            index = Random.Range(0, FubenTipsList.Length);
            return DataManager.Inst().GetSystemTextByKey(FubenTipsList[index], string.Empty);
        }

    }

    void ShowLogo()
    {
        if (m_Logo != null)
        {
            normal_logo.sprite = m_Logo;
            normal_logo.gameObject.SetActive(true);

        }
        else
        {
            normal_logo.gameObject.SetActive(false);
        }
    }

    void CloseAllLight()
    {
        // Does nothing at all while m_bLoadImg is false, leaving the counters and lamps as they
        // were.
        if (!m_bLoadImg)
            return;

        m_iRadio = 0;
        m_iLightRadio = 0;
        // Restarting the timer makes the first step after a reset wait a full interval.
        m_lightTimer.StartTimer();
        progressText.text = string.Empty;
        light1.SetActive(false);
        light2.SetActive(false);
        light3.SetActive(false);
        light4.SetActive(false);
        light5.SetActive(false);
    }

    public bool IsProgressOk()
    {
        // Compares the displayed value, so this stays false until OnUpdate has stepped all the way
        // up, even if SetRadio(100) was already called.
        return m_iLightRadio >= 100;
    }
}
