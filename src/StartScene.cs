/*
 * Runs the startup screen: it sets landscape orientation and config, tries SDK initialization,
 * then contacts the configured server first for a notice and then for a server list. It compares
 * client versions and copies or downloads resource files into persistent storage before handing
 * off to account login. Control runs Start, then OnStartScene (directly or from the SDK),
 * GetSubArea in notice mode, the board or BoardButtonOk, ConfirmGoOn, GetSubArea in login mode,
 * CheckUpdate and finally CheckAccountLogin. Update polls three timers: one retries a failed
 * server list fetch, one restarts a stalled update check, and one loads "mainScene" after
 * ReChangeToMain. StartScene_BoardUI shows notice text through a static list of CBoardLeftToggleUI
 * entries.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// Expected on the main camera, because StartScene_BoardUI finds it with
/// Camera.main.GetComponent&lt;StartScene&gt;() and registers itself through SetBoard.
/// </summary>
public class StartScene : MonoBehaviour
{
    /// <summary>
    /// Runs before Start, so GameGlobal.config exists by the time Start calls ReadAccount on it.
    /// </summary>
    private void Awake()
    {
        GameApi.SetScreenAbout();
        // AutoRotation with both portrait flags off lets the device turn only between the two
        // landscape orientations.
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        GameGlobal.config = new CConfig();
    }

    public string m_sFuwuqiIP = "192.168.0.254";
    public int m_iFuwuqiPort = 9990;
    public GameDefine.ELANGUE_TYPE Language; //语言

    /// <summary>
    /// CheckUpdate compares this with the version in the server list reply; a server value greater
    /// than this one sends the player to reinstall.
    /// </summary>
    public int clientVersion = 20150413; // 客户端版本，用于确认大小更新
    /// <summary>
    /// Also makes download hints show file names instead of counts, and makes CheckAccountLogin
    /// return without logging in.
    /// </summary>
    public bool bTestGame = true;//测试模式,走大更新
    public string showVersion = "v1.0.0"; // 屏蔽客户端版本，用于游戏内container显示

    public bool bOpenYouKe = true; // 是否显示游客登录

    /// <summary>
    /// While false, GetSubArea requests the notice endpoint; BoardButtonOk sets it true so the next
    /// request fetches the server list.
    /// </summary>
    public bool m_bIsShowLogin = false;
    /// <summary>
    /// Passed to the UI as the download link when CheckUpdate decides the client must be
    /// reinstalled.
    /// </summary>
    public string gameURL = string.Empty;

    public Transform _bkCamera;

    public Texture2D m_textureInputField;
    public Texture2D m_textureSubAreaActive;
    public Texture2D m_textureSubAreaUnable;
    public Texture2D m_textureStartBtnUp;
    public Texture2D m_textureStartBtnDown;
    public Texture2D m_textureStartBtnOver;
    public Texture2D m_textureStartBtnUnable;

    public Texture2D m_textureStartLogo_hanwen;
    public Texture2D m_textureStartLogo_zhongwen;
    public Texture2D m_textureStartLogo_yingwen;

    public Texture2D m_textureUpdateBK;
    public Texture2D m_textureUpdatePro;

    public StartScene_UI m_UI;

    /// <summary>
    /// Set through SetBoard by StartScene_BoardUI; while it is null, GetBoardEnable reports true
    /// and GetSubArea skips showing or hiding it.
    /// </summary>
    StartScene_BoardUI m_Board;

    /// <summary>
    /// Created only after a failed server list fetch; Update retries GetSubArea once it times out
    /// at 3000, and GetSubArea clears it again.
    /// </summary>
    CTimer_OutOnce subTimer;

    /// <summary>
    /// Set by ReChangeToMain; while true, Update loads "mainScene" once reChangeTimer times out at
    /// 1000 × m_iReCount.
    /// </summary>
    bool m_bReChangeToMain = false;

    /// <summary>
    /// Taken from the second comma field of the server list reply; CheckUpdate treats an empty
    /// value as a version error.
    /// </summary>
    String m_clientUpdateUrl = string.Empty;

    CTimer_OutOnce reChangeTimer;

    /// <summary>
    /// Multiplier for the scene-change wait in Update; at zero the load happens on the first frame
    /// the flag is set.
    /// </summary>
    int m_iReCount = 0;

    /// <summary>
    /// Reads the account, builds the UI and starts the scene-change timer before any network step.
    /// When no SDK is set or SDK_Init returns false, OnStartScene is called here; otherwise this
    /// method does not start the flow itself.
    /// </summary>
    void Start()
    {

        Resources.UnloadUnusedAssets();
        GameGlobal.config.ReadAccount();
        GameDefine.LangueType = Language;
        CLoadingProgress.Inst().SetLogo(GetLogo());

        m_UI = new StartScene_UI();
        m_UI.InitStartSceneUI(this);
        if (bTestGame)
        {
            m_UI.m_sVersion = "v" + clientVersion;
        }
        else
        {
            m_UI.m_sVersion = "v" + (clientVersion - 20160000);
        }

        m_UI.m_sShowVersion = showVersion;
        m_UI.m_bCanYouke = bOpenYouKe;

        m_bReChangeToMain = false;
        reChangeTimer = new CTimer_OutOnce();
        // Started here so Update and GetReChangeToMainTimerDelta measure from scene start.
        reChangeTimer.StartTimer();
        m_iReCount = 0;

        CUIManager.Inst().IniCanvas();

        bool bOK = false;
        if (GameGlobal.g_sdk != null)
        {
            GameGlobal.g_sdk.SetStartScene(this);
            // The SDK gets the same base address that GetSubArea requests.
            bOK =GameGlobal.g_sdk.SDK_Init("http://" + m_sFuwuqiIP + ":" +m_iFuwuqiPort);
        }

        if (!bOK)
        {
            OnStartScene();
        }
    }

    /// <summary>
    /// Returns null for any language other than the three handled, so the loading screen then gets
    /// no logo.
    /// </summary>
    public Texture2D GetLogo()
    {
        switch (Language)
        {
            case GameDefine.ELANGUE_TYPE.CHINESE: return m_textureStartLogo_zhongwen;
            case GameDefine.ELANGUE_TYPE.ENGLISH: return m_textureStartLogo_yingwen;
            case GameDefine.ELANGUE_TYPE.KOREAN: return m_textureStartLogo_hanwen;
        }

        return null;
    }


    /// <summary>
    /// Skips the notice when login was already requested or a reload is flagged, going straight to
    /// the WiFi check and server list. Clearing the reload flag afterwards makes it apply once
    /// only.
    /// </summary>
    public void OnStartScene()
    {
        if (m_bIsShowLogin || GameGlobal.g_bReloadGame)
        {
            BoardButtonOk();
        }
        else
        {
            StartCoroutine(GetSubArea());
        }

        GameGlobal.g_bReloadGame = false;
    }

    /// <summary>
    /// Only sets a hint; the startup flow does not go on from here.
    /// </summary>
    public void OnStartSceneError()
    {
        m_UI.m_sHint = PingyingToChinese.GetStartSceneLanguage("sdkiniterror");
    }

    /// <summary>
    /// Restarting the timer, raising m_iReCount to 1000 and clearing the flag stop Update from
    /// loading mainScene during teardown; the SDK is then detached from this scene.
    /// </summary>
    void OnDestroy()
    {
        if (reChangeTimer != null)
        {
            reChangeTimer.StartTimer();
        }

        m_iReCount = 1000;
        m_bReChangeToMain = false;

        if (m_UI != null)
        {
            m_UI.Destroy();
        }

        if (GameGlobal.g_sdk != null)
        {
            GameGlobal.g_sdk.SetStartScene(null);
        }
    }

    void Update()
    {
        // Escape is also what the Android back button reports, so holding either quits.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }

        // GetSubArea sets subTimer to null at its start, so each failure leads to exactly one
        // retry.
        if (subTimer != null && subTimer.TimeOut(3000))
        {
            StartCoroutine(GetSubArea());
        }

        if (m_bReChangeToMain)
        {
            if (reChangeTimer.TimeOut(1000 * m_iReCount))
            {
                // If mainScene is already active, the hint gets " OK " appended on every frame the
                // timeout holds.
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "mainScene")
                {
                    m_UI.m_sHint += " OK ";
                }
                else
                {
                    UnityEngine.SceneManagement.SceneManager.LoadScene("mainScene");
                }
            }
        }

        if (m_justTotalWWW != null)
        {
            m_UI.m_updateProgress = m_justTotalWWW.progress;
        }

        // CheckUpdate restarts this timer after each saved download, so this fires only after
        // 60000 with no saved file. Clearing it first makes the older CheckUpdate loop stop with
        // yield break at its next finished download, if the timer is still null then.
        if (downloadTimer != null && downloadTimer.TimeOut(60000))
        {
            downloadTimer = null;
            StartCoroutine(CheckUpdate(m_iClientVersionOnline));
        }

    }

    void OnGUI()
    {
        GUI.skin.settings.cursorColor = Color.white;

        // Maps a fixed 1360×768 layout to the real screen; on a 2720×1536 screen, for example,
        // every GUI coordinate is doubled.
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width * 1.0f / 1360, Screen.height * 1.0f / 768, 1));
        if (m_UI == null)
            return;

        CUiApi.SetGUIFont();
        m_UI.Render();
    }

    /// <summary>
    /// Created when CheckUpdate begins its download pass and restarted after each saved file;
    /// Update uses it as a 60-second stall watchdog.
    /// </summary>
    CTimer_OutOnce downloadTimer;

    /// <summary>
    /// Stored so the watchdog in Update can rerun CheckUpdate with the same server version.
    /// </summary>
    int m_iClientVersionOnline = 0;


    /// <summary>
    /// Works in two modes chosen by m_bIsShowLogin. Notice mode requests "/notice" and either shows
    /// the board or moves on through BoardButtonOk. Login mode requests the base address and parses
    /// the server list before starting CheckUpdate.
    /// </summary>
    IEnumerator GetSubArea()
    {
        subTimer = null;
        m_UI.m_sHint = PingyingToChinese.GetStartSceneLanguage("lianjiezhong");
        string address = "http://" + m_sFuwuqiIP + ":" + m_iFuwuqiPort;
        if (!m_bIsShowLogin)
        {
            address += "/notice";
        }
        Debug.Log(address);
        WWW getData = new WWW(address);

        yield return getData;

        // In login mode a failure clears the server list and schedules a retry through subTimer;
        // in notice mode a failure just skips the notice.
        if (getData.error != null)
        {
            Debug.Log("GetSubAreaError: " + getData.error);
            if (m_Board != null)
            {
                m_Board.SetBoardVisible(false);
            }

            if (m_bIsShowLogin)
            {
                m_UI.m_sHint = PingyingToChinese.GetStartSceneLanguage("wufalianjiefuwuqi");
                subTimer = new CTimer_OutOnce();
                subTimer.StartTimer();
                m_UI.subInfoList.Clear();
            }
            else
            {
                BoardButtonOk();
            }
        }
        else
        {
            if (m_bIsShowLogin)
            {
                m_UI.m_sHint = "";
                m_UI.m_bInitOk = true;
                int iclientversion = 0;
                // Expects "version,updateUrl,name+url+id,...": for example "20150413,U,S1+A+1"
                // yields version 20150413, update URL "U" and one entry. With fewer than three
                // fields the version stays 0. Entries with fewer than three '+' parts are skipped,
                // and Convert.ToInt32 throws on a non-numeric version or id, ending this
                // coroutine.
                string[] szInfo = getData.text.Split(',');
                if (szInfo.Length > 2)
                {
                    iclientversion = Convert.ToInt32(szInfo[0]);
                    m_clientUpdateUrl = szInfo[1];
                    for (int i = 2; i < szInfo.Length; i++)
                    {
                        string[] szSub = szInfo[i].Split('+');
                        if (szSub.Length >= 3)
                        {
                            m_UI.AddSubAreaInfo(szSub[0], szSub[1], Convert.ToInt32(szSub[2]));
                            m_UI.m_bStarted = false;
                        }
                    }
                }


                // Runs even when the reply had no usable fields, in which case CheckUpdate reports
                // a version error on mobile platforms.
                StartCoroutine(CheckUpdate(iclientversion));
            }
            else
            {
                if (getData.text == string.Empty)
                {
                    BoardButtonOk();
                }
                else
                {
                    // Removes the exact "0|||0|||0|||0|||" text and then every remaining "|||"; a
                    // reply made only of those pieces counts as empty and the flow goes on as if
                    // the board were closed.
                    string info = getData.text.Replace("0|||0|||0|||0|||", string.Empty).Replace("|||", string.Empty);
                    if (info == string.Empty)
                    {
                        BoardButtonOk();
                    }  
                    else
                    {
                        if (m_Board != null)
                        {
                            m_Board.SetBoardVisible(true);
                        }

                        // SetContent filters the text through GameApi.MatchHttpURl; AddToggleInfo
                        // then replaces any earlier notice with this one and DefaultUI displays
                        // it.
                        CBoardLeftToggleUI Uiinfo = new CBoardLeftToggleUI();
                        Uiinfo.SetContent(info);

                        if (Uiinfo != null)
                        {
                            StartScene_BoardUI.AddToggleInfo(Uiinfo); //设置一个公告保留。
                            StartScene_BoardUI.DefaultUI();
                        }
                    }
                }
            }
        }

        getData.Dispose();
        getData = null;
    }

    /// <summary>
    /// Called from StartScene_BoardUI.Start; the board is hidden at once and shown only when
    /// GetSubArea gets a non-empty notice.
    /// </summary>
    public void SetBoard(StartScene_BoardUI board)
    {
        m_Board = board;
        if (m_Board != null)
        {
            m_Board.SetStartScene(this);
            m_Board.SetBoardVisible(false);
        }
    }

    /// <summary>
    /// With no board registered this reports true.
    /// </summary>
    public bool GetBoardEnable()
    {
        if (m_Board == null)
            return true;

        return m_Board.GetBoardEnable();
    }

    /// <summary>
    /// Continues the flow after the notice and switches GetSubArea to login mode. Off WiFi it asks
    /// for confirmation, and since Cancel in ConfirmGoOn calls this method again, the prompt
    /// repeats until OK is chosen.
    /// </summary>
    public void BoardButtonOk()
    {
        m_bIsShowLogin = true;
        if (!GameApi.IsWifi()) //没有使用WIFI连接。
        {
            MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetStartSceneLanguage("startmeiyouWIFI"), MsgBox._Mark._OK_Cancel, ConfirmGoOn);
        }
        else
        {
            ConfirmGoOn(MsgBox._Mark._OK);
        }
    }

    /// <summary>
    /// Any mark other than _Cancel starts the server list fetch and the main menu music.
    /// </summary>
    private void ConfirmGoOn(MsgBox._Mark mark)
    {
        if (mark == MsgBox._Mark._Cancel)
        {
            BoardButtonOk();
            return;
        }

        StartCoroutine(GetSubArea());
        PlaySound.Play(PlaySound.SoundType.Music_zhujiemian);
    }

    WWW m_justTotalWWW = null;
    /// <summary>
    /// Batches of up to 100 streaming asset paths; each batch is copied by its own CopyFileList
    /// coroutine, which clears its list when done. For 250 names the batches hold 100, 100 and 50.
    /// </summary>
    ArrayList m_copyList;
    /// <summary>
    /// Progress counter shared by CheckUpdate and all running CopyFileList coroutines.
    /// </summary>
    int m_iCount;

    /// <summary>
    /// Checks resources only on Android, iOS and WP8; elsewhere it goes straight to the success
    /// branch. It loads the online version file, seeds persistent storage from StreamingAssets when
    /// the local version file is missing or old, then downloads each data file and bundle whose
    /// version differs. A connection error retries after 3 seconds; a version error asks the player
    /// to reinstall.
    /// </summary>
    private IEnumerator CheckUpdate(int iclientVersion)
    {
        bool bError = false;
        bool bConnectError = false;

        bool bCheckResouse = false;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player)
        {
            bCheckResouse = true;
        }
        downloadTimer = null;
        m_iClientVersionOnline = iclientVersion;
        if (bCheckResouse)
        {
            m_UI.m_bCheckUpdate = true;
            m_UI.m_sHint = PingyingToChinese.GetStartSceneLanguage("jiancegengxinzhong");
            // A missing URL or a zero version is a version error, not a connection error, so no
            // retry follows.
            if (m_clientUpdateUrl.Length == 0 || iclientVersion == 0)
            {
                bError = true;
            }
            else
            {
                // A client older than the server version must reinstall; an equal or newer client
                // goes on.
                if (iclientVersion > clientVersion)
                {
                    bError = true;
                }
                else
                {
                    m_UI.m_sHint = PingyingToChinese.GetStartSceneLanguage("jianceyouxiziyuan");
                    String downloadPath = m_clientUpdateUrl;
                    String addPath = string.Empty;
                    String firstPath = string.Empty;
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        addPath = "/android";
                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        addPath = "/ios";
                        firstPath = "file://";
                    }
                    else if (Application.platform == RuntimePlatform.WP8Player)
                    {
                        addPath = "/winp";
                        firstPath = "file://";
                    }
                    else
                    {
                        addPath = "/android";
                        firstPath = "file://";
                    }

                    WWW wwwOnline = new WWW(downloadPath + addPath + "/dataversion.chuan");
                    yield return wwwOnline;
                    if (!string.IsNullOrEmpty(wwwOnline.error) || !wwwOnline.isDone)
                    {
                        bError = true;
                        bConnectError = true;
                    }
                    else
                    {
                        CPerfabVersion onlineVersion = new CPerfabVersion();
                        onlineVersion.ReadVersionBytes(wwwOnline.bytes);
                        wwwOnline.Dispose();
                        wwwOnline = null;
                        Hashtable onlinedatas = onlineVersion.GetDataVersion();
                        Hashtable onlines = onlineVersion.GetVersions();
                        // Counts online entries for the progress bar; seeding adds its own
                        // entries, for example 40 data + 200 bundles online plus 30 + 180 seeded
                        // gives 450.
                        int iMax = onlinedatas.Count + onlines.Count;
                        m_iCount = 0;
                        CPerfabVersion myVersion = new CPerfabVersion();
                        myVersion.SetPath(Application.persistentDataPath);
                        myVersion.ReadVersion();
                        // A missing local version file, or one whose version is below the fixed
                        // number, triggers a copy of the bundled files.
                        if (myVersion.IsEmpty() || myVersion._justVersion < 20160712)
                        {
                            CPerfabVersion steamVersion = new CPerfabVersion();
                            WWW wwwSteam = new WWW(firstPath + Application.streamingAssetsPath + addPath + "/dataversion.chuan");
                            yield return wwwSteam;
                            if (!string.IsNullOrEmpty(wwwSteam.error) || !wwwSteam.isDone)
                            {
                                Debug.Log("steamVersion read fail " + firstPath + Application.streamingAssetsPath + addPath + "/dataversion.chuan");
                            }
                            else
                            {
                                steamVersion.ReadVersionBytes(wwwSteam.bytes);
                                // The streaming version file is saved over the persistent one, so
                                // the ReadVersion call below makes later comparisons treat the
                                // seeded files as current.
                                SaveFiles(wwwSteam.bytes, wwwSteam.bytes.Length, Application.persistentDataPath + "/dataversion.chuan");
                            }
                            wwwSteam.Dispose();
                            wwwSteam = null;

                            if (!steamVersion.IsEmpty())
                            {
                                myVersion.ReadVersion();
                                Hashtable steamDatas = steamVersion.GetDataVersion();
                                Hashtable steams = steamVersion.GetVersions();
                                iMax += steamDatas.Count + steams.Count;

                                m_copyList = new ArrayList();
                                m_copyList.Add(new ArrayList());
                                int copyIndex = 0;
                                foreach (String sname in steams.Keys)
                                {
                                    ArrayList ay = m_copyList[copyIndex] as ArrayList;
                                    ay.Add(firstPath + Application.streamingAssetsPath + addPath + "/" + sname);
                                    if (ay.Count > 99)
                                    {
                                        m_copyList.Add(new ArrayList());
                                        copyIndex++;
                                    }
                                }

                                for (int i = 0; i < m_copyList.Count; i++)
                                {
                                    // All batch coroutines start at once and run alongside the
                                    // data file loop below, all advancing the shared m_iCount.
                                    StartCoroutine(CopyFileList(i, Application.persistentDataPath + "/", iMax));
                                }
                                foreach (String sname in steamDatas.Keys)
                                {
                                    m_UI.m_updateProgress = m_iCount * 1.0f / iMax;
                                    m_iCount++;
                                    // Data files live under "/data/" with no platform folder.
                                    WWW wwwCopy = new WWW(firstPath + Application.streamingAssetsPath + "/data/" + sname);
                                    yield return wwwCopy;
                                    if (!string.IsNullOrEmpty(wwwCopy.error) || !wwwCopy.isDone)
                                    {
                                        Debug.Log("steamDatas copy fail : " + firstPath + Application.streamingAssetsPath + "/data/" + sname);
                                    }
                                    else
                                    {
                                        SaveFiles(wwwCopy.bytes, wwwCopy.bytes.Length, Application.persistentDataPath + "/" + sname);
                                    }
                                    wwwCopy.Dispose();
                                    wwwCopy = null;
                                }
                                GC.Collect();
                                bool bOkOK = false;
                                // Polls once per frame until every batch list has been cleared by
                                // its CopyFileList.
                                while (!bOkOK)
                                {
                                    bool bcheckOk = true;
                                    for (int i = 0; i < m_copyList.Count; i++)
                                    {
                                        ArrayList ay = m_copyList[i] as ArrayList;
                                        if (ay.Count != 0)
                                        {
                                            bcheckOk = false;
                                            break;
                                        }
                                    }

                                    if (bcheckOk)
                                    {
                                        bOkOK = true;
                                    }

                                    yield return new WaitForEndOfFrame();
                                }
                                GC.Collect();
                            }
                        }

                        // Later resource loads go to the online platform folder, and the new
                        // _resVersion tracks which files sit in persistent storage.
                        GameGlobal.g_res._resPath = downloadPath + addPath;
                        GameGlobal.g_res._resVersion = new CPerfabVersion();
                        GameGlobal.g_res._resVersion.SetPath(Application.persistentDataPath);
                        downloadTimer = new CTimer_OutOnce();
                        downloadTimer.StartTimer();
                        Hashtable mydatas = myVersion.GetDataVersion();
                        Hashtable mys = myVersion.GetVersions();
                        foreach (String sname in onlinedatas.Keys)
                        {
                            m_UI.m_updateProgress = m_iCount * 1.0f / iMax;
                            m_iCount++;
                            int oVersion = (int)onlinedatas[sname];
                            int mVersion = 0;
                            if (mydatas.ContainsKey(sname))
                            {
                                mVersion = (int)mydatas[sname];
                            }
                            // Data files download only when the online version is higher or the
                            // file is missing; bundles below use != so any difference counts.
                            if (oVersion > mVersion || File.Exists(Application.persistentDataPath + "/" + sname) == false)
                            {
                                if (bTestGame)
                                {
                                    m_UI.m_sHint = "Loading... " + sname;
                                }
                                else
                                {
                                    m_UI.m_sHint = "Loading... " + m_iCount + " / " + iMax;
                                }
                                WWW wwwDownload = new WWW(downloadPath + "/data/" + sname);
                                yield return wwwDownload;
                                if (!string.IsNullOrEmpty(wwwDownload.error) || !wwwDownload.isDone)
                                {
                                    // After a failed download the hint shows, the loop waits a
                                    // second and moves on; the local version stays unchanged, so a
                                    // later run tries the file again.
                                    m_UI.m_sHint = "download " + sname + " fail!";
                                    yield return new WaitForSeconds(1);
                                }
                                else
                                {
                                    // If the watchdog in Update cleared downloadTimer during this
                                    // download, the loop ends without saving, since Update has
                                    // already started a fresh CheckUpdate.
                                    if (downloadTimer == null)
                                        yield break;
                                    downloadTimer.StartTimer();

                                    SaveFiles(wwwDownload.bytes, wwwDownload.bytes.Length, Application.persistentDataPath + "/" + sname);

                                    GameGlobal.g_res._resVersion.SetInPersistentDataPath(sname);
                                    myVersion.SetTheDataVersion(sname, oVersion);
                                    // Written after every file so an interrupted run resumes from
                                    // the files still out of date.
                                    myVersion.WriteVersion();
                                }
                                wwwDownload.Dispose();
                                wwwDownload = null;
                            }
                            else
                            {
                                GameGlobal.g_res._resVersion.SetInPersistentDataPath(sname);
                            }
                        }

                        foreach (String sname in onlines.Keys)
                        {
                            m_UI.m_updateProgress = m_iCount * 1.0f / iMax;
                            m_iCount++;
                            int oVersion = (int)onlines[sname];
                            int mVersion = 0;

                            if (mys.ContainsKey(sname))
                            {
                                mVersion = (int)mys[sname];
                            }

                            // Bundles can sit in a subfolder, used both in the download URL and in
                            // the save path.
                            string szFolder = GameRes.GetAssetBunldesFolder(sname);
                            string finalPath_downLoad = downloadPath + addPath;
                            string finalPath_save = Application.persistentDataPath;
                            if (szFolder.Length > 0)
                            {
                                finalPath_downLoad += "/" + szFolder;
                                finalPath_save += "/" + szFolder;
                            }

                            if (oVersion != mVersion || File.Exists(finalPath_save + "/" + sname) == false)
                            {
                                // Files for which IsDownloadFile returns false are not fetched
                                // here, but SetToUpdate still records their online version.
                                if (CPerfabVersion.IsDownloadFile(szFolder, sname))
                                {
                                    if (bTestGame)
                                    {
                                        m_UI.m_sHint = "Loading... " + sname;
                                    }
                                    else
                                    {
                                        m_UI.m_sHint = "Loading... " + m_iCount + " / " + iMax;
                                    }
                                    WWW wwwDownload = new WWW(finalPath_downLoad + "/" + sname);
                                    yield return wwwDownload;
                                    if (!string.IsNullOrEmpty(wwwDownload.error) || !wwwDownload.isDone)
                                    {
                                        m_UI.m_sHint = "download " + sname + " fail!";
                                        yield return new WaitForSeconds(1);
                                    }
                                    else
                                    {
                                        if (downloadTimer == null)
                                            yield break;
                                        downloadTimer.StartTimer();
                                        SaveFiles(wwwDownload.bytes, wwwDownload.bytes.Length, finalPath_save + "/" + sname);
                                        GameGlobal.g_res._resVersion.SetInPersistentDataPath(sname);
                                        myVersion.SetVersion(sname, oVersion);
                                        myVersion.WriteVersion();
                                    }
                                    wwwDownload.Dispose();
                                    wwwDownload = null;
                                }

                                GameGlobal.g_res._resVersion.SetToUpdate(sname, oVersion);
                            }
                            else
                            {
                                GameGlobal.g_res._resVersion.SetInPersistentDataPath(sname);
                            }
                        }
                        m_UI.m_sHint = "Loading... ";
                        m_UI.m_updateProgress = 1.0f;
                        GC.Collect();
                        Resources.UnloadUnusedAssets();
                        yield return new WaitForSeconds(1);
                        m_UI.m_sHint = string.Empty;
                        GameGlobal.g_res._resVersion.ReadVersion();
                    }
                }
            }
        }
        // Cleared so the watchdog in Update cannot rerun a finished check.
        downloadTimer = null;
        if (bError)
        {
            if (bConnectError)
            {
                m_UI.m_sHint = PingyingToChinese.GetStartSceneLanguage("lianjieyichang");
                yield return new WaitForSeconds(3);
                // Connection failures retry the whole check with the same server version every 3
                // seconds until it succeeds.
                StartCoroutine(CheckUpdate(iclientVersion));
            }
            else
            {

                m_UI.m_sHint = PingyingToChinese.GetStartSceneLanguage("qingchongxinxiazaiyouxi");
                m_UI.m_bDownloadGame = true;
                m_UI.m_szDownloadGameURL = gameURL;
                Debug.Log(m_UI.m_bDownloadGame + " , " + m_UI.m_szDownloadGameURL);
            }
        }
        else
        {
            m_UI.m_bCheckUpdate = false;

            CheckAccountLogin();

            if (GameGlobal.g_sound != null) //初始化声音配置
            {
                GameGlobal.g_sound.InitLoadSound();
            }
        }
    }
    /// <summary>
    /// Writes the first length bytes, replacing any existing file. Paths that resolve outside
    /// persistentDataPath, such as one ending in "../x", are refused with a hint. Exceptions such
    /// as a missing subfolder become the hint text instead of propagating.
    /// </summary>
    void SaveFiles(byte[] info, int length, String filePath)
    {
        try
        {
            if (!IsInsideFolder(filePath, Application.persistentDataPath))
            {
                m_UI.m_sHint = "save " + filePath + " fail!";
                return;
            }
            FileStream fs = null;
            fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            fs.Write(info, 0, length);
            fs.Close();
            fs.Dispose();
        }
        catch (System.Exception e)
        {
            m_UI.m_sHint = e.Message;
        }
    }

    private static bool IsInsideFolder(string filePath, string baseFolder)
    {
        // The trailing separator keeps a sibling folder sharing the prefix, such as "app2" beside
        // "app", from passing; the ordinal comparison is case-sensitive.
        string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(filePath);
        return fullPath.StartsWith(basePath, StringComparison.Ordinal);
    }

    /// <summary>
    /// Copies each path in one batch to toPath, placing bundles in the subfolder that
    /// GetAssetBunldesFolder names. Failed copies are logged and skipped but still counted.
    /// Clearing the list at the end is the signal CheckUpdate waits for.
    /// </summary>
    IEnumerator CopyFileList(int copyIndex, string toPath, int iMaxFile)
    {
        ArrayList copys = m_copyList[copyIndex] as ArrayList;

        string finalPath = string.Empty;
        foreach (String sname in copys)
        {
            m_iCount++;
            m_UI.m_updateProgress = m_iCount * 1.0f / iMaxFile;
            WWW wwwCopy = new WWW(sname);
            yield return wwwCopy;
            if (!string.IsNullOrEmpty(wwwCopy.error) || !wwwCopy.isDone)
            {
                Debug.Log("steams copy fail : " + sname);
            }
            else
            {
                // The file name is the text after the last '/'.
                string fileName = sname.Substring(sname.LastIndexOf("/") + 1);
                finalPath = toPath;
                string szFolder = GameRes.GetAssetBunldesFolder(fileName);
                if (szFolder.Length > 0)
                {
                    finalPath += szFolder + "/";
                }

                SaveFiles(wwwCopy.bytes, wwwCopy.bytes.Length, finalPath + fileName);
            }
            wwwCopy.Dispose();
            wwwCopy = null;
        }


        copys.Clear();
        GC.Collect();
    }

    /// <summary>
    /// Once set, Update loads mainScene after reChangeTimer times out.
    /// </summary>
    public void ReChangeToMain()
    {
        m_bReChangeToMain = true;
    }

    public bool IsReChangeToMain()
    {
        return m_bReChangeToMain;
    }

    /// <summary>
    /// reChangeTimer is created in Start, so this needs Start to have run.
    /// </summary>
    public long GetReChangeToMainTimerDelta()
    {
        return reChangeTimer.GetTimeDelta();
    }

    /// <summary>
    /// Does nothing in test mode or off phone. With guest login allowed, an empty login name
    /// requests SDK login through the UI and a guest account uses guest login; any other case calls
    /// the SDK login directly.
    /// </summary>
    void CheckAccountLogin()
    {
        if (bTestGame || !GameApi.IsOnPhone())
            return;

        string acc = GameGlobal.config.GetLoginName();
        if (bOpenYouKe && acc.Length == 0)
        {
               m_UI.m_bLoginSDK = true;            
        }
        else if (bOpenYouKe && Login.IsAccoutYouKe(acc))
        {
            m_UI.m_bYoukeLogin = true;
        }
        else
        {
            m_UI.m_bYoukeLogin = false;
            if (GameGlobal.g_sdk != null)
            {
                GameGlobal.g_sdk.LoginSDK(false);
            }         
        }
    }

}

/// <summary>
/// Holds one server list entry's name, URL and id.
/// </summary>
class CSubAreaInfo
{
    public string _name;
    public string _url;
    public int _sid;

    public CSubAreaInfo(string name,string url,int subID)
    {
        _name = name;
        _url = url;
        _sid = subID;
    }
}

/// <summary>
/// The content list and the template and panel objects are static, so GetSubArea can call
/// AddToggleInfo and DefaultUI without an instance; both need Start to have set those objects
/// first.
/// </summary>
public class StartScene_BoardUI :MonoBehaviour
{
    static bool m_bShowLogin = false;
    static List<CBoardLeftToggleUI> contentList = new List<CBoardLeftToggleUI>();
    StartScene_BoardUI()
    {

    }

    static GameObject contentPre = null;
    static GameObject contentPanel = null;
    
    /// <summary>
    /// Finds the "board" object and its content template, hides the template, then registers with
    /// StartScene, which hides the board until a notice arrives.
    /// </summary>
    void Start()
    {
        boardUI = GameObject.Find("board");
        contentPanel = CUiApi.FindGameObject("Board_PanelContent/Board_ScrollRect", boardUI.transform);
        contentPre = CUiApi.FindGameObject("Board_Content", contentPanel.transform);
        contentPre.gameObject.SetActive(false);
        Camera.main.GetComponent<StartScene>().SetBoard(this);
    }

    /// <summary>
    /// Hides the board and continues the startup flow through BoardButtonOk.
    /// </summary>
    public void ClickClose()
    {
        gameObject.SetActive(false);
        m_bShowLogin = true;
        if (startScene != null)
        {
            startScene.BoardButtonOk();
        }

    }

    public bool GetBoardEnable()
    {
        return boardUI.activeSelf;
    }

    public void SetBoardVisible(bool enable)
    {
        boardUI.SetActive(enable);
    }

    public void SetStartScene(StartScene startScene)
    {
        this.startScene = startScene;
    }

    GameObject boardUI;
    StartScene startScene;

    Text Board_ButtonOkText;

    /// <summary>
    /// Destroys earlier entries first, so at most one notice is shown. IniUI takes contentPre
    /// itself rather than a copy.
    /// </summary>
    public static void AddToggleInfo(CBoardLeftToggleUI info)
    {

        if (contentList.Count > 0)
        {
            foreach (CBoardLeftToggleUI ui in contentList)
            {
                ui.Destroy();
            }

            contentList.Clear();
        }

        info.IniUI(contentPre, contentPanel);
        contentList.Add(info);
    }

    /// <summary>
    /// Shows the first entry's text and does nothing when the list is empty.
    /// </summary>
    public static void DefaultUI()
    {
        if (contentList.Count > 0)
        {
            contentList[0].ShowContent();
        }
    }
}

/// <summary>
/// Holds one notice's text and the UI object it is shown in.
/// </summary>
public class CBoardLeftToggleUI
{
    string m_sContent = string.Empty;
    public GameObject goContent;
    public CText contentText;
    public CBoardLeftToggleUI()
    {

    }

    /// <summary>
    /// Activates go and moves it under fatherGo, then finds its "TextDetails" text; ShowContent
    /// needs this call first.
    /// </summary>
    public void IniUI(GameObject go,GameObject fatherGo)
    {
        goContent = go;
        goContent.SetActive(true);
        CUiApi.SetParent(goContent, fatherGo, false);
        contentText = CText.Find("TextDetails",goContent.transform, true);
    }

    public void ShowContent()
    {
        contentText.text = m_sContent;
    }

    public void SetContent(string content)
    {
        // Stored after GameApi.MatchHttpURl processing and shown only when ShowContent runs.
        m_sContent = GameApi.MatchHttpURl(content);
    }

    /// <summary>
    /// Each part is null-checked, so calling this before IniUI does nothing.
    /// </summary>
    public void Destroy()
    {
        if (contentText != null)
        {
            contentText.Destroy();
        }

        if (goContent != null)
        {
            GameObject.Destroy(goContent);
        }
    }
}
