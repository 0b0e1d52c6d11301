using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// The game's frame loop, made once by InitMain (its mainObj) and kept across scenes: it drains the
/// network queue, updates and draws the UI, keeps the server clock and the heartbeat, and changes
/// scenes.
/// </summary>
public class Main : MonoBehaviour
{
    const float HEART_BEAT_TIME = 30f;     // 心跳间隔(秒)

    public JoystickC m_joystick;           // 虚拟摇杆 (inspector)

    public int _serverTimeZone;            // 服务器时区(秒), from the login reply

    uint m_uServerUTCTime;                 // 服务器时间 at m_fServerTimeAt
    float m_fServerTimeAt;
    uint m_uLoginServerUTCTime;            // 登录时的服务器时间, for the online time
    bool m_bHeartBeat = false;
    int m_iChangeMapCount = 0;

    float m_fFps;
    int m_iFpsFrames;
    float m_fFpsTime;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        GameGlobal.g_main = this;
        // Creating the handler singletons binds their messages.
        WorldMsg.Inst();
        GameMsg.Inst();
        MoveMsg.Inst();     // 22002-22005, 32002-32003 (move server)
        // The dungeon kinds' map ids (normal/hard/end), which the world map, CDungeons and GameMap read.
        GameMap.InitFubenModeMapID();
    }

    void Update()
    {
        EventManager.Inst().update();
        if (CUIManager.Inst().m_bIsIniFinish)
        {
            CUIManager.Inst().Update();
        }
        if (GameGlobal.g_userData != null)
        {
            GameGlobal.g_userData.UpdateTiliTime();
        }
        CHomeManager.Inst().Update();

        m_iFpsFrames++;
        m_fFpsTime += Time.deltaTime;
        if (m_fFpsTime >= 0.5f)
        {
            m_fFps = m_iFpsFrames / m_fFpsTime;
            m_iFpsFrames = 0;
            m_fFpsTime = 0f;
        }
    }

    void OnGUI()
    {
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width * 1.0f / GameGlobal.RESOLUTION_X, Screen.height * 1.0f / GameGlobal.RESOLUTION_Y, 1));
        CUiApi.SetGUIFont();
        CUIManager.Inst().Render_bottom();
        CUIManager.Inst().Render_middle();
        CUIManager.Inst().Render_top();
        CUIManager.Inst().RenderGUIForEventSystem();
    }

    #region 服务器时间
    public void SetLoginServerUTCTime(uint time)
    {
        m_uLoginServerUTCTime = time;
        SetServerUTCTime(time);
    }

    public void SetServerUTCTime(uint time)
    {
        m_uServerUTCTime = time;
        m_fServerTimeAt = Time.time;
    }

    public uint GetServerUTCTime()
    {
        return m_uServerUTCTime + (uint)(Time.time - m_fServerTimeAt);
    }

    // 本次登录的在线时间(秒)
    public uint GetOnlineTime()
    {
        return GetServerUTCTime() - m_uLoginServerUTCTime;
    }
    #endregion

    public void StartHeartBeat()
    {
        if (m_bHeartBeat)
        {
            return;
        }
        m_bHeartBeat = true;
        StartCoroutine(HeartBeat());
    }

    IEnumerator HeartBeat()
    {
        while (true)
        {
            yield return new WaitForSeconds(HEART_BEAT_TIME);
            MsgPacket msg = new MsgPacket();
            msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_GW_PING);
            GameGlobal.SendMsg(msg);
        }
    }

    #region 场景
    public void ChangeMap(string sceneName)
    {
        StartCoroutine(OnChangeMap(sceneName, ++m_iChangeMapCount));
    }

    /// <summary>
    /// Shows the loading window, loads the scene, asks the server for the map's units, and opens
    /// the HUD of the map's kind once the server has sent the player (23003). A newer ChangeMap
    /// ends an older one.
    /// </summary>
    IEnumerator OnChangeMap(string sceneName, int iCount)
    {
        CUnitManager.Inst().Clear();
        CLoadingProgress.Inst().Show();
        CLoadingProgress.Inst().SetRadio(40);
        yield return null;
        SceneManager.LoadScene(sceneName);
        yield return null;
        if (iCount != m_iChangeMapCount)
        {
            yield break;
        }
        CLoadingProgress.Inst().SetRadio(70);
        CUIManager.Inst().SetRenderCamera(GetCamera());
        CSkyManager.Inst().SetSky(true);
        GameApi.JoinScene();
        while (CUnitManager.Inst()._MyPlayer == null)
        {
            yield return null;
            if (iCount != m_iChangeMapCount)
            {
                yield break;
            }
        }
        CLoadingProgress.Inst().SetRadio(100);
        if (GameMap.IsInMap_home())
        {
            CUIManager.Inst().SetUIState(CUIManager.UIState.UIState_Home);
            // a ladder floor chosen outside the home starts once the home is in (CDefensiveLadder.JoinHome),
            // after the home's opening movie (StartHomeTianT plays its own)
            if (CDefensiveLadder.Inst().GetIsStart())
            {
                OpeningMovie movie = GetCamera().GetComponent<OpeningMovie>();
                while (movie != null && movie.BeInMovie() && iCount == m_iChangeMapCount)
                {
                    yield return null;
                }
                CDefensiveLadder.Inst().StartHomeTianT();
            }
        }
        else if (GameMap.IsInMap_move())
        {
            CUIManager.Inst().SetUIState(CUIManager.UIState.UIState_City);
        }
        else
        {
            CUIManager.Inst().SetUIState(CUIManager.UIState.UIState_Fuben);
        }
    }

    public void ChangeToCreateChracter()
    {
        SceneManager.LoadScene(GameMap.CREATE_CHARACTER_SCENE);
    }

    public bool IsInMainScene()
    {
        return SceneManager.GetActiveScene().name == GameMap.MAIN_SCENE;
    }

    // 加载界面显示期间推进进度条
    public void UpdateLoadingProgress()
    {
        StartCoroutine(OnLoadingProgress());
    }

    IEnumerator OnLoadingProgress()
    {
        while (CLoadingProgress.Inst().IsEnable())
        {
            CLoadingProgress.Inst().OnUpdate();
            yield return null;
        }
    }

    /// <summary>
    /// 断线重新开始: everything the start scene makes again is destroyed, then the start scene
    /// loads and, with g_bReloadGame, goes straight to the server list.
    /// </summary>
    public void OnReLoadGame()
    {
        DestroyGame();
        GameGlobal.g_bReloadGame = true;
        SceneManager.LoadScene(GameMap.START_SCENE);
    }

    public void QuitGame()
    {
        DestroyGame();
        Application.Quit();
    }

    void DestroyGame()
    {
        GameGlobal.DestroyClientSocket();
        EventManager.Inst().Destroy();
        CUIManager.Inst().Destroy();
        CUnitManager.Inst().Clear();
        DataManager.Inst().Clear();
        if (GameGlobal.g_sound != null)
        {
            GameGlobal.g_sound.DestroySound();
        }
        if (GameGlobal.g_sdk != null)
        {
            GameGlobal.g_sdk.DestroySDK();
        }
        if (GameGlobal.g_res != null)
        {
            GameGlobal.g_res.DestroyRes();
        }
        if (m_joystick != null)
        {
            Destroy(m_joystick.gameObject);
        }
        GameGlobal.DestroyAndClear();
        Destroy(gameObject);
    }
    #endregion

    public Camera GetCamera()
    {
        return Camera.main;
    }

    public float GetFps()
    {
        return m_fFps;
    }

    #region 摇杆
    public JoystickC GetJoystick()
    {
        return m_joystick;
    }

    public void ShowJoystick()
    {
        if (m_joystick != null)
        {
            m_joystick.gameObject.SetActive(true);
        }
    }

    public void CloseJoystick()
    {
        if (m_joystick != null)
        {
            m_joystick.gameObject.SetActive(false);
        }
    }
    #endregion
}
