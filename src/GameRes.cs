using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class GameRes : MonoBehaviour
{
    //==资源定义=============================================================
    public delegate void LoadCallBack(ResObj res);
    /// <summary>
    /// Receives whole percentages: CheckTheProgress passes only rising values up to 100, and the
    /// loader sends 100 on success or on a cache hit.
    /// </summary>
    public delegate void LoadProgress(int iPer);
    /// <summary>
    /// Receives the asset loaded from a bundle by Load_AssetbundleAsync, or null when the bundle
    /// did not open.
    /// </summary>
    public delegate void LoadResourceCallBack(UnityEngine.Object obj);

    /// <summary>
    /// Base unit for one download attempt. LoadInfo.IsTimeOut allows base times (1 + attempt
    /// count), so a first attempt gets 120000 and a second gets 180000.
    /// </summary>
    public const int DownLoadTimeOutTime = 60 * 1000;           // 超时不下

    /// <summary>
    /// The ResType values index _loadQueue and _loadProgress directly. They run from 1 to 7, so
    /// slot 0 of each array is never used, and ResType_All is the array length rather than a type
    /// that gets loaded.
    /// </summary>
    public const int ResType_Mesh = 1;      // 头像资源
    public const int ResType_Model = 2;     // 模型资源
    public const int ResType_Effect = 3;    // 技能效果
    public const int ResType_Scene = 4;     // 场景资源
    public const int ResType_Data = 5;      // 配置文件
    public const int ResType_Txt = 6;       // 文本文件
    public const int ResType_sound = 7;     // 音效
    public const int ResType_All = 8;       // 其他


    public string _resPath;             // 下载地址
    public string _streamingAssetsPath; // 本地包地址
    public string _persistentDataPath;  // 持久化数据地址

    /// <summary>
    /// Awake replaces these with random values, and they are appended as query strings to
    /// WindowsWebPlayer download URLs, so each run requests different URLs.
    /// </summary>
    public int _sceneVerson  = 1;            // 版本号
    public int _meshVerson   = 1;
    public int _imageVerson  = 1;
    public int _dataVerson   = 1;
    
    public CPerfabVersion _resVersion; // 资源版本
    /// <summary>
    /// One queue of LoadInfo per resource type; the element at index 0 is the request being
    /// downloaded, and later ones wait behind it.
    /// </summary>
    private ArrayList[] _loadQueue; // 资源加载队列
    /// <summary>
    /// The request currently downloading for each type, or null; Update polls only these entries.
    /// </summary>
    private LoadInfo[] _loadProgress; // 当前加载进度
    private CTimer_OutOnce _updateTimer;        // 检查超时

    /// <summary>
    /// Downloaded ResObj instances keyed by request name; entries are destroyed through DelRes,
    /// ClearUnLockRes or ClearAllResObj.
    /// </summary>
    private Hashtable _resObjMng; // 资源管理
    /// <summary>
    /// Prefabs from Resources keyed by name, null results included.
    /// </summary>
    private Hashtable _uiPerfabMng; // 资源管理

    /// <summary>
    /// Bytes downloaded since the last forced garbage collection.
    /// </summary>
    private int _gcCount;
    /// <summary>
    /// Consecutive failed-download counts per file name, used to cap retries at ten attempts.
    /// </summary>
    private Hashtable _loadErrorMap;
    /// <summary>
    /// Set by DestroyRes so coroutines that finish afterwards stop starting further downloads.
    /// </summary>
    private bool _bDestroy;

    void Awake()
    {
        _bDestroy = false;
        DontDestroyOnLoad(this.gameObject);
        GameGlobal.g_res = this;

        // Random.value lies in [0, 1], so each version ranges from 0 to 10000; for example 0.1234
        // gives 1234.
        _sceneVerson = (int)(UnityEngine.Random.value *10000f);
        _meshVerson  = (int)(UnityEngine.Random.value *10000f);
        _imageVerson = (int)(UnityEngine.Random.value * 10000f);
        _dataVerson  = (int)(UnityEngine.Random.value * 10000f);
        
        _loadQueue = new ArrayList[ResType_All];
        _loadProgress = new LoadInfo[ResType_All];
        for (int i = 0; i < ResType_All; i++)
        {
            _loadQueue[i] = new ArrayList();

            _loadProgress[i] = null;
        }

        _resObjMng = new Hashtable();
        _uiPerfabMng = new Hashtable();

        _loadErrorMap = new Hashtable();

        _updateTimer = new CTimer_OutOnce();
        // Started here so that Update's first poll waits one full interval.
        _updateTimer.StartTimer();

        // 资源版本
        _resVersion = new CPerfabVersion();
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            _streamingAssetsPath = "file://" + Application.streamingAssetsPath;
            _resPath = "file://" + Application.dataPath;
            _resPath = _resPath.Substring(0, _resPath.Length - "Assets".Length) + "chuan";
            _resPath = _resPath + "/android";
            _persistentDataPath = "file:///" + Application.persistentDataPath;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            _streamingAssetsPath = Application.streamingAssetsPath;
            _persistentDataPath = "file://" + Application.persistentDataPath;
            // On devices _resPath equals _persistentDataPath, so downloads not marked as stored
            // are also read from persistent storage.
            _resPath = _persistentDataPath;

            GameApi.SetOnPhone(); // 运行设备
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _streamingAssetsPath = "file://" + Application.streamingAssetsPath;
            _persistentDataPath = "file://" + Application.persistentDataPath;
            _resPath = _persistentDataPath;

            GameApi.SetOnPhone(); // 运行设备
        }
        else if (Application.platform == RuntimePlatform.WP8Player)
        {
            _streamingAssetsPath = "file://" + Application.streamingAssetsPath;
            _persistentDataPath = "file://" + Application.persistentDataPath;
            _resPath = _persistentDataPath;

            GameApi.SetOnPhone(); // 运行设备
        }
        else
        {
            // Other players use plain file paths with no scheme, and _resPath is the
            // streaming-assets folder.
            _resPath = Application.streamingAssetsPath;
            _streamingAssetsPath = Application.streamingAssetsPath;
            _persistentDataPath = Application.persistentDataPath;
        }

        if (Application.platform == RuntimePlatform.WindowsWebPlayer)
        {

        }
        else
        {
            CheckDirectory(Application.persistentDataPath + "/body");
            CheckDirectory(Application.persistentDataPath + "/effect");
            CheckDirectory(Application.persistentDataPath + "/gamescene");
            CheckDirectory(Application.persistentDataPath + "/model");
            CheckDirectory(Application.persistentDataPath + "/sky");
            CheckDirectory(Application.persistentDataPath + "/sound");
            CheckDirectory(Application.persistentDataPath + "/weapon");
            CheckDirectory(Application.persistentDataPath + "/weaponshow");
        }
    }
    // Use this for initialization
    void Start()
    {
        
    }

    public static void CheckDirectory(string szFolderPath)
    {
        if (Directory.Exists(szFolderPath) == false)
        {
            Directory.CreateDirectory(szFolderPath);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Polling runs only after the timer reports TimeOut(50); restarting it immediately sets
        // the spacing between polls.
        if (_updateTimer.TimeOut(50) == false)
            return;
        _updateTimer.StartTimer();

        for (int i = 0; i < _loadProgress.Length; i++)
        {
            LoadInfo info = _loadProgress[i];
            if (info == null)
            {
                continue;
            }
            // A timed-out request is abandoned and its queue head restarted within the same pass.
            info.CheckTheProgress();
            if (info.IsTimeOut())
            {
                OnDownloadTimeOut(i, info);
            }
        }
    }

    //==资源加载=============================================================
    public Sprite Load_UISprite(string name, string path = "")
    {
        // path is a prefix, such as a subfolder with a trailing slash, joined directly to name;
        // Resources.Load returns null when nothing matches.
        Sprite sp = Resources.Load<Sprite>("Ui/Image/" + path + name);
        return sp;
    }

    public UnityEngine.Object Load_UIImage(string name,string path="")
    {
        return Resources.Load("Ui/Image/" + path + name);
    }

    public Sprite Load_Item(string iconName)
    {
        Sprite sp = Resources.Load<Sprite>("Image/Item/" + iconName);
        return sp;
    }

    public Sprite Load_ImageSprite(string name, string path = "")
    {
        Sprite sp = Resources.Load<Sprite>("Image/" + path + name);
        return sp;
    }

    public Sprite[] Load_SpriteList(string name, string path)
    {
        // LoadAll collects every sprite at that Resources path, such as the slices of one sliced
        // texture. An empty result is returned as null so callers only test for null.
        Sprite[] spList = Resources.LoadAll<Sprite>(path + name);
        if (spList == null || spList.Length == 0) return null;
        return spList;
    }

    public UnityEngine.Object Load_UIPerfab(string name)
    {
        // Cached by name, and this includes a null result for a missing prefab, so later calls
        // return that null until Delete_UIPerfab or ClearUIPerfab drops the entry.
        if (_uiPerfabMng.ContainsKey(name))
        {
            return (UnityEngine.Object)(_uiPerfabMng[name]);
        }
        UnityEngine.Object obj = Resources.Load("Ui/Prefab/" + name);
        _uiPerfabMng.Add(name, obj);
        return obj;
    }

    //删除UI Prefab管理中的物体
    public void Delete_UIPerfab(string name)
    {
        if (_uiPerfabMng.ContainsKey(name))
        {
            _uiPerfabMng.Remove(name);
        }
    }

    //清空UI Prefab管理
    public void ClearUIPerfab()
    {
        _uiPerfabMng.Clear();
    }

    /// <summary>
    /// Reads name.assetbundle from persistentDataPath plus path, then loads the asset with the same
    /// name as the bundle. The callback gets null when the bundle did not open.
    /// </summary>
    protected IEnumerator Load_AssetbundleAsync(string path, string name, LoadResourceCallBack func)
    {
        var raquest = AssetBundle.LoadFromFileAsync(Application.persistentDataPath + "/" + path + name + ".assetbundle");
        yield return raquest;

        if (func != null)
        {
            if (raquest == null || raquest.assetBundle == null)
            {
                func(null);
            }
            else
            {
                func(raquest.assetBundle.LoadAsset(name));
            }
        }


        raquest = null;
    }

    /// <summary>
    /// Returns null both for unknown names and for stored null values.
    /// </summary>
    public ResObj GetRes(string name)
    {
        if (!_resObjMng.Contains(name))
        {
            return null;
        }
        return (ResObj)_resObjMng[name];
    }

    public void DelRes(string name)
    {
        // Empty names are ignored; a known name has its ResObj destroyed before the entry is
        // removed.
        if (name.Length == 0)
        {
            return;
        }
        if (!_resObjMng.Contains(name))
        {
            return;
        }
        ResObj res = (ResObj)_resObjMng[name];
        if (res == null)
        {
            return;
        }
        res.Destroy();
        _resObjMng.Remove(name);
    }

    public void ClearUnLockRes()
    {
        // Keys are copied first because removing from a Hashtable while enumerating its Keys
        // throws.
        ArrayList removeKeys = new ArrayList();

        foreach (string name in _resObjMng.Keys)
        {
            removeKeys.Add(name);
        }

        foreach (string name in removeKeys)
        {
            if (!_resObjMng.Contains(name))
            {
                continue;
            }

            ResObj res = (ResObj)_resObjMng[name];
            if (res == null)
            {
                continue;
            }
            // Locked entries survive this sweep; DelRes and ClearAllResObj still remove them.
            if (res._bLocked)
            {
                continue;
            }
            res.Destroy();
            _resObjMng.Remove(name);
        }
    }

    public void LockRes(string name)
    {
        if (!_resObjMng.Contains(name))
        {
            return;
        }
        ResObj res = (ResObj)_resObjMng[name];
        if (res == null)
        {
            return;
        }
        res._bLocked = true;
    }

    public GameObject GetMeshClone(ResObj rObj)
    {
        // Instantiates the object held by the ResObj; the result is null when that object is not a
        // GameObject.
        return Instantiate(rObj.GetObject()) as GameObject;
    }

    public void ClearAllResObj()
    {
        // Destroys every entry, locked or not, and also resets the version record with a new
        // CPerfabVersion and resets the GC byte counter.
        foreach (ResObj _res in _resObjMng.Values)
        {
            _res.Destroy();
        }
        _resObjMng.Clear();
        _resVersion = new CPerfabVersion();
        _gcCount = 0;
    }

    public void DestroyRes()
    {
        ClearAllResObj();

        // Clearing the global and setting _bDestroy before DestroyImmediate makes LoadingWWWQueue
        // return at its first check for any coroutine that still completes.
        GameGlobal.g_res = null;
        _bDestroy = true;
        DestroyImmediate(this.gameObject);
    }

    public void Load_Maps(string name, LoadCallBack func = null, LoadProgress prog = null)
    {
        // Skips the cache lookup the other loaders make, though LoadingWWWQueue still checks
        // _resObjMng before downloading. This is the only loader that passes a progress callback.
        LoadWWWRes(ResType_Scene, name, name + ".unity3d", func, prog);
    }

    public void Load_Mesh(string name, LoadCallBack func = null)
    {
        // A cache hit calls back synchronously before returning; a miss calls back later from the
        // coroutine.
        ResObj res = GetRes(name);
        if (res != null)
        {
            if (func != null)
            {
                func(res);
            }
            return;
        }

        LoadWWWRes(ResType_Mesh, name, name + ".assetbundle", func);
    }

    public void Load_Mesh_Model(string name, LoadCallBack func = null)
    {
        ResObj res = GetRes(name);
        if (res != null)
        {
            if (func != null)
            {
                func(res);
            }
            return;
        }

        LoadWWWRes(ResType_Model, name, name + ".assetbundle", func);
    }

    public void Load_Mesh_Effect(string name, LoadCallBack func = null)
    {
        ResObj res = GetRes(name);
        if (res != null)
        {
            if (func != null)
            {
                func(res);
            }
            return;
        }

        LoadWWWRes(ResType_Effect, name, name + ".assetbundle", func);
    }

    public void Load_Sound(string name, LoadCallBack func = null)
    {
        ResObj res = GetRes(name);
        if (res != null)
        {
            if (func != null)
            {
                func(res);
            }
            return;
        }

        LoadWWWRes(ResType_sound, name, name + ".assetbundle", func);
    }

    public void Load_Data(string name, LoadCallBack func = null)
    {
        ResObj res = GetRes(name);
        if (res != null)
        {
            if (func != null)
            {
                func(res);
            }
            return;
        }

        // Data and text requests are read from persistent storage or from streaming assets, never
        // from _resPath.
        LoadWWWRes(ResType_Data, name, name + ".chuan", func);
    }

    public void Load_Txt(string name, LoadCallBack func = null)
    {
        ResObj res = GetRes(name);
        if (res != null)
        {
            if (func != null)
            {
                func(res);
            }
            return;
        }
        LoadWWWRes(ResType_Txt, name, name + ".txt", func);
    }

    void LoadWWWRes(int iType, string name, string fullName,
        LoadCallBack func = null, LoadProgress prog = null)
    {
        // A queued request with the same name and an equal delegate is dropped. Delegates compare
        // by target and method, so a different callback for the same name is queued, and it is
        // downloaded again unless the first result was cached by then.
        foreach (LoadInfo info in _loadQueue[iType])
        {
            if (info._name == name && info._func == func)
            {
                return;
            }
        }
        _loadQueue[iType].Add(new LoadInfo(name, fullName, func, prog));
        // A download starts here only when the queue was empty; otherwise the running coroutine
        // reaches the new entry as the queue advances.
        if (_loadQueue[iType].Count == 1)
        {
            LoadingWWWQueue(iType, false);
        }
    }

    /// <summary>
    /// bRemoveFirst drops the finished head; bReload swaps the head for a fresh LoadInfo.
    /// </summary>
    void LoadingWWWQueue(int iType, bool bRemoveFirst,bool bReload = false)
    {
       if(_bDestroy)
        {
            return;
        }
        if (bRemoveFirst)
        {
            _loadQueue[iType].RemoveAt(0);
        }
        if (_loadQueue[iType].Count == 0)
        {
            return;
        }
        LoadInfo info = (LoadInfo)_loadQueue[iType][0];
        if (bReload)
        {
            LoadInfo rsReload = new LoadInfo(info._name, info._filename, info._func, info._progress);
            rsReload._iDownLoadCount = info._iDownLoadCount;
            _loadQueue[iType][0] = rsReload;

            info = rsReload;
        }
        // A head already in the cache gets progress 100 and the cached object, and the queue
        // advances by recursion without a download, one recursion level per cached head.
        ResObj res = GetRes(info._name);
        if (res != null)
        {
            if (info._progress != null)
            {
                info._progress(100);
            }
            if (info._func != null)
            {
                info._func(res);
            }
            LoadingWWWQueue(iType, true);
            return;
        }
        StartCoroutine(LoadingWWWInfo(iType, info));
    }

    /// <summary>
    /// Handles the head of one type's queue: picks a source folder, downloads, retries or fails,
    /// persists updated files, builds a ResObj, calls back and advances the queue.
    /// </summary>
    IEnumerator LoadingWWWInfo(int iType, LoadInfo info)
    {
        WWW www = null;
        bool bSave = true;
        bool bOnLine = false;
        string szFolder = string.Empty;
        string resPath;
        // Data and text come from persistent storage when the version record says so, otherwise
        // from streaming assets under /data. bSave false keeps them out of _resObjMng.
        if (iType == ResType_Data||iType== ResType_Txt)
        {
            if (_resVersion.IsInPersistentDataPath(info._filename))
            {
                resPath = _persistentDataPath;
            }
            else
            {
                resPath = _streamingAssetsPath + "/data";
            }
            bSave = false;
        }
        else
        {
            

            // Other types are read from persistent storage when stored there, otherwise from
            // _resPath and flagged online, so their failures take the retry path.
            if (_resVersion.IsInPersistentDataPath(info._filename))
            {
                resPath = _persistentDataPath;
            }
            else
            {
                resPath = _resPath;
                bOnLine = true;
            }

            // The folder comes from the request name; for example "model_12" gives "model", and a
            // name without an underscore gives no folder.
            szFolder = GetAssetBunldesFolder(info._name);
            if (szFolder.Length > 0)
            {
                resPath = resPath + "/" + szFolder;
            }   
        }

        // Starts the per-attempt timer and counts the attempt.
        info.StartDownload();
        if (Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            int iVerson = 0;
            // Model and effect share the mesh version, sound shares the data version, and text and
            // any other type fall through to the image version.
            switch(iType)
            {
                case ResType_Mesh:
                    iVerson = _meshVerson;
                    break;
                case ResType_Model:
                    iVerson = _meshVerson;
                    break;
                case ResType_Effect:
                    iVerson = _meshVerson;
                    break;
                case ResType_Scene:
                    iVerson = _sceneVerson;
                    break;
                case ResType_Data:
                    iVerson = _dataVerson;
                    break;
                case ResType_sound:
                    iVerson = _dataVerson;
                    break;
                default:
                    iVerson = _imageVerson;
                    break;
            }

            // For example, mesh version 1234 turns ".../x.assetbundle" into
            // ".../x.assetbundle?1234".
            www = new WWW(resPath + "/" + info._filename+ "?" + iVerson);
        }
        else
        {
            www = new WWW(resPath + "/" + info._filename);
        }
		
        info._www = www;
        // Registering the request lets Update poll its progress and timeout while the WWW is
        // pending.
        _loadProgress[iType] = info;
        yield return www;

        // A request abandoned by OnDownloadTimeOut ends here without a callback or a queue step,
        // since the reloaded copy already owns the queue head.
        if (info._bEnable == false)
        {
            www.Dispose();
            www = null;
            yield break;
        }
        info.DownLoadOK();

        _loadProgress[iType] = null;
        info._www = null;
        
        bool reLoad = false;
        bool bError = false;

        // A failure from a local source whose file does not exist is turned into an online
        // failure. The persistent flag is dropped and the file is marked for update with version
        // 1, so the next attempt does not read it from persistent storage.
        if (!string.IsNullOrEmpty(www.error) || !www.isDone)
        {
            Debug.Log(resPath + "/" + info._filename + " 下载失败: " + www.error);
            if (bOnLine == false)
            {
                if (File.Exists(resPath + "/" + info._filename) == false)
                {
                    if (_resVersion.IsInPersistentDataPath(info._filename))
                    {
                        _resVersion.DelToPersistentDataPath(info._filename);
                    }

                    if (_resVersion.IsToUpdate(info._filename) == false)
                    {
                        GameGlobal.g_res._resVersion.SetToUpdate(info._filename, 1);
                    }
                    bOnLine = true;
                }
            }

            // Online failures are retried up to ten attempts per file name. The first failure
            // records 1 and each later one adds 1. When the count reaches 10, the entry is removed
            // and the request fails, so the tenth consecutive failure gives iCount 10 and no
            // retry.
            if (bOnLine)
            {
                if (_loadErrorMap.Contains(info._filename) == false)
                {
                    reLoad = true;
                    _loadErrorMap.Add(info._filename, 1);
                }
                else
                {
                    int iCount = (int)_loadErrorMap[info._filename] + 1;
                    if (iCount >= 10)
                    {
                        reLoad = false;
                        _loadErrorMap.Remove(info._filename);
                    }
                    else
                    {
                        reLoad = true;
                        _loadErrorMap[info._filename] = iCount;
                    }
                }
            }
            // A local failure whose file exists is not retried and ends with a null callback.
            if (reLoad == false)
            {
                bError = true;
            }
        }
        else
        {
            if (_resVersion.IsToUpdate(info._filename))
            {
                SaveFiles(www.bytes, www.bytes.Length,
                    Application.persistentDataPath + "/" + szFolder + "/" + info._filename);
                _resVersion.SetInPersistentDataPath(info._filename);
                _resVersion.SetVersion(info._filename, _resVersion.GetToUpdateVersion(info._filename));
                _resVersion.WriteVersion();
                _resVersion.DelToUpdate(info._filename);
            }

            if (_loadErrorMap.Contains(info._filename))
            {
                _loadErrorMap.Remove(info._filename);
            }

            // Counts bytes toward the 6 MB collection threshold below.
            _gcCount += www.bytes.Length;

            if (info._progress != null)
            {
                info._progress(100);
            }

            ResObj rObj = new ResObj();
            // When Init rejects the data, the bundle the WWW opened is unloaded together with its
            // objects, and the request ends as an error.
            if (rObj.Init(iType, www, info._name))
            {
                // Only non-data, non-text types are cached, and an existing entry under the same
                // name is kept rather than replaced; the callback still gets the new ResObj.
                if (bSave && !_resObjMng.ContainsKey(rObj._name))
                {
                    _resObjMng.Add(rObj._name, rObj);
                }
                if (info._func != null)
                {
                    info._func(rObj);
                }
            }
            else
            {
                bError = true;
                if(www.assetBundle != null)
                {
                    www.assetBundle.Unload(true);
                }
            }
        }

        // A failed request that is not being retried gets one null callback.
        if (bError && info._func != null)
        {
            info._func(null);
        }

        www.Dispose();
        www = null;

        // For example, three downloads of 2621440 bytes each reach 7864320, which passes 6291456
        // on the third, forces a collection and resets the counter.
        if (_gcCount > 6 * 1024 * 1024)
        {
            _gcCount = 0;
            System.GC.Collect();
        }
        // A retry keeps the same LoadInfo at the head and restarts it; otherwise the head is
        // removed and the next request starts.
        LoadingWWWQueue(iType, reLoad?false:true);
    }

    void OnDownloadTimeOut(int iType, LoadInfo info)
    {
        // The abandoned LoadInfo is disabled so its coroutine exits quietly once its WWW returns;
        // the WWW itself keeps running.
        info._bEnable = false;
        _loadProgress[iType] = null;
        // 尝试下一个数据.
        LoadingWWWQueue(iType, false, true);
    }

    /// <summary>
    /// Overwrites any existing file. Exceptions are logged and swallowed, so callers never see a
    /// failure.
    /// </summary>
    private void SaveFiles(byte[] info, int length, string filePath)
    {
        try
        {
            FileStream file = null;
            file = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            file.Write(info, 0, length);
            file.Close();
            file.Dispose();
        }
        catch (Exception e)
        {
            Debug.Log("GameRes SaveFiles Error: " + e);
        }
    }

    /// <summary>
    /// With exactly one dot and an assetbundle or unity3d extension, or with no dot or several
    /// dots, the part before the first underscore is the folder. For example,
    /// "model_12.assetbundle" and "model_12" both give "model", while "model_12.txt" and names
    /// without an underscore give empty.
    /// </summary>
    public static string GetAssetBunldesFolder(string fileName)
    {
        string[] nameList = fileName.Split(new char[] { '.' });
        if (nameList.Length == 2)
        {
            if(nameList[1] == "assetbundle" || nameList[1] == "unity3d")
            {
                string[] folderList = fileName.Split(new char[] { '_' });
                if (folderList.Length > 1)
                {
                    return folderList[0];
                }
            }
        }
        else
        {
            string[] folderList = fileName.Split(new char[] { '_' });
            if (folderList.Length > 1)
            {
                return folderList[0];
            }
     
        }

        return string.Empty;
    }

    /// <summary>
    /// For example, "model_12.assetbundle" gives "model_12"; names with no dot or several dots come
    /// back unchanged.
    /// </summary>
    public static string GetAssetBunldesName(string fileName)
    {
        string[] nameList = fileName.Split(new char[] { '.' });
        if (nameList.Length == 2)
        {
            return nameList[0];
        }

        return fileName;
    }

    /// <summary>
    /// For example, "model_12" gives 12; names with no underscore or more than one, or with a
    /// non-numeric suffix, give 0.
    /// </summary>
    public static int GetAssetBunldesNameID(string name)
    {
        string[] nameList = name.Split(new char[] { '_' });
        if (nameList.Length == 2)
        {
            try
            {
                return int.Parse(nameList[1]);
            }
            catch
            {

            }
        }
        return 0;
    }

    //==特殊图片加载="""""""""""""""""""""""""""""""""""""""""""""""""""
    public Sprite Load_ItemIcon(int id)
    {
        return Load_Item("itemIcon_" + id);
    }
    //金币图标
    public Sprite Load_GoldIcon()
    {
        return Load_Item("itemIcon_gold");
    }
    //天天币图标
    public Sprite Load_TTbeIcon()
    {
        return Load_Item("itemIcon_TT");
    }
    //体能图标
    public Sprite Load_TinengIcon()
    {
        return Load_Item("itemIcon_Tineng");
    }
    //个人排行积分图标
    public Sprite Load_GameMoneyIcon()
    {
        return Load_Item("itemIcon_gameMoney");
    }

    //货币图标
    public Sprite Load_CurrencyIcon()
    {
        return Load_Item("itemIcon_Currency");
    }
    //公勋图标
    public Sprite Load_GloryIcon()
    {
        return Load_Item("itemIcon_glory");
    }
    //军团贡献 图片
    public Sprite Load_OrganizationContributionIcon()
    {
        return Load_Item("itemIcon_OrganizationContribution");
    }
    //扫荡图标
    public Sprite Load_SaodangIcon()
    {
        return Load_Item("itemIcon_Saodang");
    }

    //传送卷图标
    public Sprite Load_ChuansongIcon()
    {
        return Load_Item("itemIcon_Chuansong");
    }
    //英雄经验图标
    public Sprite Load_ExpIcon()
    {
        return Load_Item("itemIcon_exp");
    }
    //物品品质底图
    public Sprite Load_ItemQualityIcon(int quality)
    {
        string strName = string.Empty;
        // Only qualities 0 to 5 have a background sprite; any other value returns null.
        if (quality >= 0 && quality <= 5)
        {
            strName = "ItemQuality_" + quality;
        }
        else
        {
            return null;
        }
        return Load_Item(strName);
    }

    public Sprite Load_WeaponPhaseIcon(int Phase)
    {

        return Load_ImageSprite("weaponPhase_" + Phase, "weaponPhase/");
    }
    public Sprite Load_PlantIcon(int id)
    {
        return Load_ImageSprite("plant_" + id, "Building/");
    }
    public Sprite Load_TowerIcon(int id)
    {
        return Load_ImageSprite("tower_" + id, "Building/");
    }
    //Map图片
    public Sprite Load_MapLogoIcon(int id)
    {
        // The map id is first mapped through CUiApi.GetFbIconId to choose the icon.
        return Load_ImageSprite("mapLogo_" + CUiApi.GetFbIconId(id), "mapLogo/");
    }
    //大世界图片
    public Sprite Load_WorldMapBg(int id)
    {
        return Load_ImageSprite("WorldMap" + id, "mapLogo/");
    }

    //副本成就图片
    public Sprite Load_FubenLogoIcon(int IconId)
    {
        return Load_ImageSprite("fubenLogo_" + IconId, "fubenLogo/");
    }

    //家园战斗模式
    public Sprite Load_HomeFightIcon(int mode)
    {
        string filename = string.Empty;
        // Modes 1 to 3 are known; any other mode logs an error and returns null.
        switch (mode)
        {
            case 1:
                filename = "FangshouXunlian";
                break;
            case 2:
                filename = "FangshouTianti";
                break;
            case 3:
                filename = "GuaiwuRuqin";
                break;
        }
        if (filename == string.Empty) 
        { 
            Debug.Log("家园战斗模式错误!"); 
            return null;
        }
        return Load_UISprite(filename);
    }

    //商店标签图片
    public Sprite Load_ShopLabelIcon(int type)
    {
        return Load_UISprite("Shop_Label" + type, "Shop/");
    }

    //商品价格
    public Sprite Load_ShopPriceIcon(int type)
    {
        // Price types 0 to 2 map to the game-money, gold and TT icons; 3 and any other value give
        // no icon.
        if (type == 0)
            return Load_GameMoneyIcon();
        else if (type == 1)
            return Load_GoldIcon();//钻石
        else if (type == 2)
            return Load_TTbeIcon();//TT币
        else if (type == 3)
            return null;
        return null;
    }

    //buff图标
    public Sprite Load_BuffIcon(GameDefine.BUFF_TYPE type)
    {
        return Load_ImageSprite("buff" + (int)type, "buff/");
    }

    //武器精通各种加成图标
    public Sprite Load_WeaponPropertyIcon(int type)
    {
        return Load_UISprite("WeaponTiming_Icon" + type);
    }
    public Sprite Load_ArenaMedal(int rank)
    {
        return Load_ImageSprite("ArenaMedal_" + rank, "ArenaMedal/");
    }

    public Sprite Load_RechargeLabelIcon(int type)
    {
        return Load_UISprite("Recharge_Label" + type, "Recharge/");
    }
    public Sprite Load_RechargeMoneyIcon(int type)
    {
        return Load_UISprite("Recharge_Money" + type, "Recharge/");
    }	

    //头像
    public Sprite Load_HeadSprite(string name)
    {
        return Load_ImageSprite(name, "Head/");
    }

    //技能
    public Sprite Load_SkillSprite(string name)
    {
        return Load_ImageSprite(name, "Skill/");
    }  
    //表情
    public Sprite Load_PhizSprite(string name)
    {
        return Load_ImageSprite(name,"Phiz/");
    }
    /// 加载成就图片
    public Sprite Load_AchievementSprite(int IconId)
    {
        return Load_ImageSprite("achievement_" + IconId, "achievement/");
    }
    //加载邮件 物品图标
    public Sprite Load_EmailIcon()
    {
        return Load_UISprite("Email_mailIcon");
    }
    /// 成就的背景
    public Sprite Load_AchievementBKSprite(bool isFinished)
    {
        if (isFinished)
        {
            return Load_UISprite("Achievement_Finished_bk");
        }
        return Load_UISprite("Achievement_Unfinished_bk");
    }

    // 称号图标
    public Sprite[] Load_DesignationSprites(int designationID)
    {
        // Each supported language has its own sprite-name prefix; any other language returns null.
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.CHINESE)
        {
            return Load_SpriteList("Designation_" + designationID, "Image/Designation/");
        }
        else if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            return Load_SpriteList("Designation_english_" + designationID, "Image/Designation/");
        }
        else if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.KOREAN)
        {
            return Load_SpriteList("Designation_korean_" + designationID, "Image/Designation/");
        }
        return null;
    }

    /// 战史图标
    public Sprite Load_History(int id)
    {
        return Load_ImageSprite("history_" + id, "history/");
    }
}

/// <summary>
/// One queued download request: its names, callbacks, live WWW, progress state and an attempt
/// counter that lengthens its timeout.
/// </summary>
class LoadInfo
{
    /// <summary>
    /// Cleared by OnDownloadTimeOut so the coroutine owning this request stops when its WWW
    /// returns.
    /// </summary>
    public bool _bEnable = true;        // 请求有效
    public string _name;        // 下载对象名字
    public string _filename;    // 下载对象路径
    public GameRes.LoadCallBack _func;          // 回调
    public GameRes.LoadProgress _progress;      // 进度条
    public WWW _www;
    /// <summary>
    /// Raised by StartDownload on each attempt and carried over to reload copies.
    /// </summary>
    public int _iDownLoadCount = 0; // 下载次数

    int _iLast;                 // 上一帧 _back.progress 
    CTimer_OutOnce _timer;      // 网络请求超时计时器

    public LoadInfo(string name, string filename, GameRes.LoadCallBack func, GameRes.LoadProgress prog)
    {
        _name = name;
        _filename = filename;
        _func = func;
        _progress = prog;
        _www = null;
        _iLast = 0;
        _timer = null;
    }

    public void CheckTheProgress()
    {
        if (_progress == null || _www == null)
        {
            return;
        }
        // For example, progress 0.42 becomes 42 and is reported only if it is above the last
        // reported value, so callers see a rising sequence; 0 is never reported because _iLast
        // starts at 0.
        int iCur = (int)(_www.progress*100);
        if (iCur <= _iLast || iCur > 100)
        {
            return;
        }
        _iLast = iCur;
       _progress(_iLast);
    }
    
    /// <summary>
    /// 开始下载
    /// </summary>
    public void StartDownload()
    {
        // A fresh timer per attempt means each retry is timed from its own start.
        _timer = new CTimer_OutOnce();
        _timer.StartTimer();
        _bEnable = true;

        ++_iDownLoadCount;
    }

    /// <summary>
    /// 下载完成
    /// </summary>
    public void DownLoadOK()
    {
        // A null timer makes IsTimeOut return false, so a finished request never times out.
        _timer = null;
    }
    
    /// <summary>
    /// 下载是否超时
    /// </summary>
    /// <returns></returns>
    public bool IsTimeOut()
    {
        if (_timer == null)
            return false;
        // For example, on the second attempt _iDownLoadCount is 2, giving 60000 + 120000 = 180000.
        bool timeOut = _timer.TimeOut((uint)(GameRes.DownLoadTimeOutTime + GameRes.DownLoadTimeOutTime* _iDownLoadCount));
        if (timeOut)
        {
            // Clearing the timer makes the timeout fire only once per attempt.
            _timer = null; 
            return true;
        }
        return false;
    }
}
