/*
 * Loads sound clips by numeric id through GameGlobal.g_res and plays them on a pool of AudioSource
 * child objects that survive scene loads. A play request for an id that is not loaded yet stores a
 * CSoundInfo in _soundLoadList and starts a load; LoadSoundOk then moves it into _soundMusicList
 * and, if _loadPlay is set, plays it. PlaySoundNow takes an idle CSoundPlay from
 * _soundPlayerEmptys or creates one, and tracks it in _soundPlayerPlaying. Stopping moves a player
 * to _soundPlayOver, where Update fades it out, recycles it and may start its _nextSoundID. Start
 * must run before any other call, because it creates every collection. AutoPathCam sets camera
 * values for two map ids.
 */
using System.Collections;
using UnityEngine;

/**<声音管理类
*/
public class SoundManger : MonoBehaviour {
    /// <summary>
    /// Applied to each newly started AudioSource in PlaySoundNow, and pushed to the ones already
    /// playing by SetMute.
    /// </summary>
    private bool _bMute = false;
    /// <summary>
    /// Id to CSoundInfo once its clip has arrived; GetSound looks only here, so an id counts as
    /// loaded only after LoadSoundOk.
    /// </summary>
    private Hashtable _soundMusicList;                          //加载好的
    /// <summary>
    /// Recycled players; Update appends after Clear, and PlaySoundNow takes from index 0.
    /// </summary>
    private ArrayList _soundPlayerEmptys;
    /// <summary>
    /// Players started by PlaySoundNow and not yet stopped; mute, volume and music lookups scan
    /// only this list.
    /// </summary>
    private ArrayList _soundPlayerPlaying;
    /// <summary>
    /// Stopped or finished players waiting for Update to fade them and return them to the idle
    /// pool.
    /// </summary>
    private ArrayList _soundPlayOver;
    /// <summary>
    /// Id to a placeholder CSoundInfo awaiting the load callback; settings put on it early
    /// (_loadPlay, _volume) are picked up by LoadSoundOk.
    /// </summary>
    private Hashtable _soundLoadList;                           //加载中的
    /// <summary>
    /// Starts at 1 so that 0 can mean "nothing started" in the play methods' return values.
    /// </summary>
    private int _instIDMax = 1;
    /////////////////////////////////////////////////开始结束更新
    void Awake()
    {
        GameGlobal.g_sound = this;
        // Pooled AudioSources are children of this object, so they survive scene changes with it.
        DontDestroyOnLoad(gameObject);
    }
    void Start () {
        // The collections are created here rather than at declaration, so any call before Start
        // would find them null.
        _soundMusicList = new Hashtable();
        _soundPlayerEmptys = new ArrayList();
        _soundPlayerPlaying = new ArrayList();
        _soundPlayOver = new ArrayList();
        _soundLoadList = new Hashtable();
    }

    public void InitLoadSound()
    {                                        // 预加载常用的音效
        // PlaySound_load sets _loadPlay, so id 1 also plays as soon as its load completes.
        PlaySound_load(1);           // UI点击

        // Ids 101 through 138, 38 in all, are loaded without being played.
        for (int i = 101; i < 139; i++)  // 特效音效
        {
            PeloadSound(i);
        }
    }

    /////////////////////////////////////////////////开关
    public void SetMute(bool mute)
    {
        _bMute = mute;
        // Visible settings panels are refreshed so they show the new mute state.
        if (CHead.Inst().IsVisible())
        {
            CHead.Inst().UpdateSound();
        }
        if (CSystemSetting.Inst().IsVisible())
        {
            CSystemSetting.Inst().UpdateSoundMute();
        }
        // Idle players are not touched here; they get the current mute state when PlaySoundNow
        // reuses them.
        foreach (CSoundPlay sound in _soundPlayerPlaying)
        {
            sound._audioSource.mute = _bMute;
        }
    }
    public bool GetMute()
    {
        return _bMute;
    }

    /////////////////////////////////////////////////音量
    public void SetSoundVolume(float volume)
    {
        // The given volume is set as is, without the per-sound _volume factor, and only on sound
        // effects already playing; later ones take their volume from GameGlobal.config in
        // PlaySoundNow.
        foreach (CSoundPlay sound in _soundPlayerPlaying)
        {
            if (PlaySound.IsMusic(sound._soundInfo._soundid))
            {
                continue;
            }
            sound._audioSource.volume = volume;
        }
    }
    public void SetMusicVolume(float volume)
    {
        foreach (CSoundPlay sound in _soundPlayerPlaying)
        {
            if (!PlaySound.IsMusic(sound._soundInfo._soundid))
            {
                continue;
            }
            sound._audioSource.volume = volume;
        }
    }

    /////////////////////////////////////////////////调用操作
    public void PeloadSound(int soundid)                // 预加载
    {
        // Loaded ids return early. A pending id is not checked, so its placeholder is replaced by
        // a default CSoundInfo and the load is requested again.
        CSoundInfo sInfo = GetSound(soundid);
        if (sInfo != null)
        {
            return;
        }
        sInfo = new CSoundInfo();
        if (!_soundLoadList.ContainsKey(soundid))
        {
            _soundLoadList.Add(soundid, sInfo);
        }
        else
        {
            _soundLoadList[soundid] = sInfo;
        }
        LoadSoundID(soundid);
    }

    /// <summary>
    /// Returns the new instance id, or 0 when the sound is not ready; it does not set _loadPlay, so
    /// an unloaded sound is only loaded by this call, not played.
    /// </summary>
    public int PlayTheSound(int soundid)
    {
        CSoundInfo sInfo = GetSound(soundid);

        if (sInfo == null)
        {
            sInfo = new CSoundInfo();
            if (!_soundLoadList.ContainsKey(soundid))
            {
                _soundLoadList.Add(soundid, sInfo);
            }
            else
            {
                _soundLoadList[soundid] = sInfo;
            }
            LoadSoundID(soundid);
            return 0;
        }
        if (!sInfo.IsOk())
        {
            return 0;
        }
        return PlaySoundNow(sInfo);
    }

    /// <summary>
    /// Same as PlayTheSound, but flags _loadPlay so LoadSoundOk plays the sound once loading
    /// finishes.
    /// </summary>
    public int PlaySound_load(int soundid)
    {
        CSoundInfo sInfo = GetSound(soundid);

        if (sInfo == null)
        {
            sInfo = new CSoundInfo();
            sInfo._loadPlay = true;
            if (!_soundLoadList.ContainsKey(soundid))
            {
                _soundLoadList.Add(soundid, sInfo);
            }
            else
            {
                _soundLoadList[soundid] = sInfo;
            }
            LoadSoundID(soundid);
            return 0;
        }
        if (!sInfo.IsOk())
        {
            sInfo._loadPlay = true;
            return 0;
        }
        return PlaySoundNow(sInfo);
    }

    /// <summary>
    /// The volume is kept on the shared CSoundInfo, so later plays of this id reuse it; with a
    /// config sound volume of 0.8 and volume 0.5, PlaySoundNow uses 0.4.
    /// </summary>
    public int PlaySound_volume(int soundid, float volume)      // 播放音效，带音量参数
    {
        CSoundInfo sInfo = GetSound(soundid);

        if (sInfo == null)
        {
            sInfo = new CSoundInfo();
            sInfo._volume = volume;
            if (!_soundLoadList.ContainsKey(soundid))
            {
                _soundLoadList.Add(soundid, sInfo);
            }
            else
            {
                _soundLoadList[soundid] = sInfo;
            }
            LoadSoundID(soundid);
            return 0;
        }
        sInfo._volume = volume;
        if (!sInfo.IsOk())
        {
            sInfo._loadPlay = true;
            return 0;
        }
        return PlaySoundNow(sInfo);
    }
    protected int PlaySoundNow(CSoundInfo sInfo)
    {             // 实际播放 sInfo 里的 sound 资源
        // Only one music track plays at a time: the same id returns the running instance id
        // without restarting, and another track is moved to _soundPlayOver to fade out.
        if (PlaySound.IsMusic(sInfo._soundid)) //如果是要播放背景音乐则停掉另一个背景音乐
        {
            foreach (CSoundPlay sound in _soundPlayerPlaying)
            {
                if (PlaySound.IsMusic(sound._soundInfo._soundid))
                {
                    if (sound._soundInfo._soundid == sInfo._soundid) // 如果播放的背景音乐和当前正在播放的背景音乐相同则取消这一次的播放
                    {
                        return sound._instID;
                    }
                    // At 1.5 volume units per second, a track at volume 1 drops below 0.01 after
                    // about 0.66 seconds of Update calls.
                    sound._fReducePer = 1.5f;
                    _soundPlayOver.Add(sound);
                    _soundPlayerPlaying.Remove(sound);
                    // The break is needed because the list was just changed; continuing the
                    // foreach would throw.
                    break;
                }
            }
        }

        // Used when no config exists: only the per-sound factor, which PlaySound_volume can set.
        float volume = 1 * sInfo._volume;       // 设置了参数就按参数，没设置就按常量

        if (GameGlobal.config != null)
        {
            if (PlaySound.IsMusic(sInfo._soundid))
            {
                volume = GameGlobal.config.GetMusicVolume() * sInfo._volume;
            }
            else
            {
                volume = GameGlobal.config.GetSoundVolume() * sInfo._volume;
            }
        }

        CSoundPlay player = null;
        // New players become children of this object via CreateAudioSource; reused ones come from
        // the front of the idle pool.
        if (_soundPlayerEmptys.Count == 0) // 没有闲着的 AudioSource 就新建一个，否则直接从里取来播放
        {
            player = new CSoundPlay();
            AudioSource audio = CreateAudioSource("__");
            if (audio == null)
            {
                Debug.Log("CreateAudioSource null");
                return 0;
            }
            player._audioSource = audio;
        }
        else
        {
            player = _soundPlayerEmptys[0] as CSoundPlay;
            _soundPlayerEmptys.RemoveAt(0);
        }

        player._audioSource.clip = sInfo._clip;
        player._audioSource.volume = volume;
        player._audioSource.loop = sInfo._bLoop;
        player._audioSource.mute = GetMute();
        player._audioSource.Play();
        player._soundInfo = sInfo;
        player._bPlaying = true;
        // Post-increment, so the first player gets 1 and the counter moves to 2.
        player._instID = _instIDMax++;
        player._nextSoundID = 0;
        // Wraps back to 1 before int overflow, keeping ids positive and never 0.
        if (_instIDMax > 2100000000)
        {
            _instIDMax = 1;
        }
        _soundPlayerPlaying.Add(player);
        return player._instID;
    }

    void Update()                                       // 回收播放完毕的播放器，渐弱停止的声音，并播放后续声音
    {
        // Players that ended on their own still have _bPlaying set, so the next loop removes them
        // from the playing list.
        foreach (CSoundPlay player in _soundPlayerPlaying)
        {
            if (!player._audioSource.isPlaying)
            {
                _soundPlayOver.Add(player);                 // 每个PlayAudio中片段是否播放完毕
            }
        }

        ArrayList remove = null;
        int soundOver = 0;
        foreach (CSoundPlay player in _soundPlayOver)
        {
            // Players sent here by StopTheSound, StopMusic or a music switch are already out of
            // the playing list; Remove on a missing item does nothing.
            if (player._bPlaying)
            {
                player._bPlaying = false;
                _soundPlayerPlaying.Remove(player);
            }
            // Still audible: volume drops by _fReducePer per second, e.g. 0.5 − 1.5 × 0.02 = 0.47
            // in a 20 ms frame; continue keeps the player here for the next frame.
            if (player._audioSource.isPlaying)
            {
                player._audioSource.volume -= player._fReducePer * Time.deltaTime;
                if (player._audioSource.volume < 0.01f)
                {
                    player._audioSource.Stop();
                }
                else
                {
                    continue;
                }
            }
            // Only the last non-zero _nextSoundID among players recycled this frame is kept, and
            // it is started once after the loops.
            if (player._nextSoundID != 0)
            {
                soundOver = player._nextSoundID;
            }
            player.Clear();
            _soundPlayerEmptys.Add(player);
            if (remove == null)
            {
                remove = new ArrayList();
            }
            remove.Add(player);
        }
        // Removal waits until the loop ends because an ArrayList cannot change while a foreach
        // walks it.
        if (remove != null)
        {
            foreach (CSoundPlay sound in remove)
            {
                _soundPlayOver.Remove(sound);
            }
        }
        remove = null;
        if (soundOver > 0)
        {
            PlaySound_load(soundOver);
        }
    }

    ////////////////////////////////////////////////////清理
    public void Clear()
    {
        // Keys are copied first so removing entries does not alter the Hashtable being enumerated.
        ArrayList dele = new ArrayList();
        int musicid = 0;
        foreach (int id in _soundMusicList.Keys)
        {
            dele.Add(id);
        }
        // The current music's clip is kept so the track can keep playing through the clear.
        CSoundPlay nowPlayMusic = GetPlayingMusic();
        if (nowPlayMusic != null && nowPlayMusic._soundInfo != null)
        {
            musicid = nowPlayMusic._soundInfo._soundid;
        }

        foreach (int id in dele)
        {
            if (!_soundMusicList.ContainsKey(id))
            {
                continue;
            }
            CSoundInfo sInfo = _soundMusicList[id] as CSoundInfo;
            if (sInfo != null)
            {
                if (sInfo._bLocked)
                {
                    continue;
                }
                if (musicid != 0 && id == musicid)
                {
                    continue;
                }

                sInfo.Destroy();
                // Releases the loaded resource by the name stored in LoadSoundOk.
                if (GameGlobal.g_res != null)
                {
                    GameGlobal.g_res.DelRes(sInfo._resName);
                }
            }
            // Also reached when the stored entry is null, which removes it.
            _soundMusicList.Remove(id);
        }

        // Playing sound effects are not stopped: looping is turned off and chained sounds are
        // dropped, so they end on their own and Update recycles them.
        foreach (CSoundPlay sound in _soundPlayerPlaying)
        {
            if (!PlaySound.IsMusic(sound._soundInfo._soundid))
            {
                if (sound._audioSource.loop) // 途中退出该area时 把播放音效的loop=true属性关掉 不然会持续播
                {
                    sound._audioSource.loop = false;
                }
                if (sound._nextSoundID != 0)   // 把连续播放  关掉 比如玩家进入BOSS场景只停止背景音乐，不需要连续播放物品掉落
                {
                    sound._nextSoundID = 0;
                }
            }
        }
    }

    public void DestroySound()
    {               // 清掉所有的声音并销毁自身
        // The collections are replaced rather than emptied; the AudioSource children go away with
        // the destroyed object.
        _soundMusicList = new Hashtable();
        _soundPlayerEmptys = new ArrayList();
        _soundPlayerPlaying = new ArrayList();
        _soundPlayOver = new ArrayList();
        _soundLoadList = new Hashtable();
        GameGlobal.g_sound = null;
        DestroyImmediate(gameObject);
    }
    //////////////////////////////////////////////////////       播放声音 instID 一次调用一个
    public void StopTheSound(int instID)
    {
        // The player keeps its current _fReducePer and is faded by Update; an unknown instID does
        // nothing.
        foreach (CSoundPlay sound in _soundPlayerPlaying)
        {
            if (sound._instID != instID)
            {
                continue;
            }
            _soundPlayOver.Add(sound);
            _soundPlayerPlaying.Remove(sound);
            break;
        }
    }
    public CSoundPlay GetPlayingSound(int instID)
    {
        foreach (CSoundPlay sound in _soundPlayerPlaying)
        {
            if (sound._instID == instID)
            {
                return sound;
            }
        }
        return null;
    }

    public void StopMusic(float fReducePer = 1.5f)       //停止背景音乐 声音渐变关闭
    {
        foreach (CSoundPlay sound in _soundPlayerPlaying)
        {
            if (PlaySound.IsMusic(sound._soundInfo._soundid))
            {
                // Clamped to at least 0.1 so the fade always finishes; at 0.1 a track at volume 1
                // takes about 10 seconds.
                sound._fReducePer = fReducePer < 0.1f ? 0.1f : fReducePer;
                _soundPlayOver.Add(sound);
                _soundPlayerPlaying.Remove(sound);
                break;
            }
        }
    }
    public CSoundPlay GetPlayingMusic()
    {                                       // 当前正在播放的背景音乐
        foreach (CSoundPlay sound in _soundPlayerPlaying)
        {
            if (PlaySound.IsMusic(sound._soundInfo._soundid))
            {
                return sound;
            }
        }
        return null;
    }

    /// <summary>
    /// Pending loads in _soundLoadList are not returned, so callers treat them as not loaded.
    /// </summary>
    protected CSoundInfo GetSound(int soundid)
    {                        // 查询是否已经加载了  插件
        if (!_soundMusicList.ContainsKey(soundid))
        {
            return null;
        }
        return _soundMusicList[soundid] as CSoundInfo;
    }

    protected void LoadSoundID(int soundid)
    {                 // 调用GameRes加载资源声音
        // LoadSoundOk recovers the id by splitting the loaded object's name on '_', so the name
        // must hold exactly one underscore.
        LoadSound("sound_" + soundid);   // 调用  声音资源加载类开始加载，加载完成调用
    }
    protected void LoadSound(string soundName)
    {                      // 也是调用GameRes加载资源声音
        if (GameGlobal.g_res == null) { return; }
        GameGlobal.g_res.Load_Sound(soundName, LoadSoundOk);
    }
    protected void LoadSoundOk(ResObj res)
    {                                // 把加载好的音频  插件放入本地
        if (res == null)
        {
            return;
        }
        Object obj = res.GetObject();
        if (obj == null)
        {
            Debug.Log("LoadSoundOk obj null");
            return;
        }
        // E.g. "sound_105" splits into "sound" and "105", giving id 105; ToInt32 throws if the
        // second part is not a number.
        string[] names = obj.name.Split('_');
        if (names == null || names.Length != 2)
        {
            Debug.Log("LoadSoundOk name error  " + obj.name);
            return;
        }
        res._bLocked = true;
        int soundid = System.Convert.ToInt32(names[1]);
        CSoundInfo sInfo = null;
        // The placeholder carries settings made before the load; without one, a default CSoundInfo
        // is used.
        if (_soundLoadList.ContainsKey(soundid))
        {
            sInfo = (CSoundInfo)_soundLoadList[soundid];
            _soundLoadList.Remove(soundid);
        }
        if (sInfo == null)
        {
            sInfo = new CSoundInfo();
        }
        // When the id is already stored, the new CSoundInfo is initialised but not put in the
        // table.
        if (!_soundMusicList.ContainsKey(soundid))
        {
            _soundMusicList.Add(soundid, sInfo);
        }
        sInfo.InitSound(soundid, obj);
        sInfo._resName = res._name;
        // Plays only requests flagged by PlaySound_load, or by PlaySound_volume while the sound
        // was still not ready.
        if (sInfo._loadPlay)
        {
            PlaySoundNow(sInfo);
        }
    }
    private AudioSource CreateAudioSource(string name = "__")
    {         // name 是赋给创造出来的GameObject
        GameObject play = new GameObject(name);  //动态创建游戏物体
        // Parenting to the manager keeps the source alive across scene loads with it.
        play.transform.parent = transform;
        play.transform.localPosition = Vector3.zero;
        AudioSource asrc = (AudioSource)play.AddComponent(typeof(AudioSource));
        if (asrc == null)
        {
            return null;
        }
        // The source stays silent until PlaySoundNow calls Play, and loop is reset by each play
        // from CSoundInfo.
        asrc.playOnAwake = false;
        asrc.loop = false;
        return asrc;
    }
    ////////////////////////////////////////////////////////////////技能模型音效
    public void FindSkillSound(int skillID)      // 加载技能音效
    {
        // Id 0 is skipped; every id returned for the skill is preloaded without playing.
        if (skillID == 0)
        {
            return;
        }
        int[] sounds = PlaySound.GetSoundID_Skill(skillID);
        if (sounds == null)
        {
            return;
        }
        for (int i = 0; i < sounds.Length; i++)
        {
            PeloadSound(sounds[i]);
        }
    }

    public void FindUnitModelSound(int unitModelID)   // 加载怪物音效
    {
        // Id 0 is skipped; every id returned for the unit model is preloaded without playing.
        if (unitModelID == 0)
        {
            return;
        }
        int[] sounds = PlaySound.GetSoundID_UnitModel(unitModelID);
        if (sounds == null)
        {
            return;
        }
        for (int i = 0; i < sounds.Length; i++)
        {
            PeloadSound(sounds[i]);
        }
    }
}

public class AutoPathCam
{             //自动寻路起始点镜头角度 
    /// <summary>
    /// Overwrites the three ref values only for map ids 31 and 1; other maps, or missing user data,
    /// leave the caller's values unchanged.
    /// </summary>
    public static void SetAutoPathCamPara(ref float cameraY, ref float dis, ref float cameraX)
    {
        if (GameGlobal.g_userData == null)
        {
            return;
        }
        switch (GameGlobal.g_userData.m_iMapID)
        {
            case 31:
                {
                    cameraY = 116.5636f;
                    dis = 15.0f;
                    cameraX = 40.0f;
                }
                break;
            case 1:
                {
                    cameraY = 251.9925f;
                    dis = 8.0f;
                    cameraX = 30.0f;
                }
                break;
            default:
                break;
        }
    }
}
