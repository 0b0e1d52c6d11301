/*
 * Holds the client's settings in memory and stores them in two binary files under the per-app
 * persistent data folder. The shared account file keeps the login name, intro-movie flag, music
 * volume and mute, and a per-login file keeps the full settings set. Each setter stores its value
 * and at once rewrites the file or files that hold it, and the sound setters also pass the value
 * to the global sound object when one exists. SetLoginName loads that user's file and then
 * rewrites the account file. A read that finds its file ends in OnSettings, which hands the values
 * to the unit, effect, head-info, tips and joystick managers. On iPhone every read and save
 * returns at once, so settings live only in memory there.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class CConfig
{
    bool m_bSoundMute = false;  
    bool m_bHighLight = false;
    bool m_bIsShowMyName = false;
    bool m_bIsShowSkillCDTime = false;

    string m_sPath = string.Empty;
    string m_sLoginName = string.Empty;
    bool m_bLoginOpenMovie = true;
    float m_fSoundVolume = 1.0f;
    float m_fMusicVolume = 0.9f;
    bool m_bEquipmentContrast = true;
    bool m_bIsOpenEffect = true;

    bool m_bIsShowOtherName = true;

    /// <summary>
    /// Maps a scene id to the camera value saved for it; maps that share a scene id share one
    /// entry.
    /// </summary>
    Dictionary<int, int> m_CameraList = new Dictionary<int, int>();
    /// <summary>
    /// Scene ids already entered once, filled by IsFirstInFuben and saved as a count followed by
    /// the ids.
    /// </summary>
    List<int> IsFirstInFubenList = new List<int>();

    bool m_bIsOpenNewGuide = true;

    /// <summary>
    /// Default cap handed to CUnitManager by OnSettings until a user file or SetPlayerSum changes
    /// it.
    /// </summary>
    int m_iPlayerSum = 30;
    bool m_bIsShowBeStrong = true;
    bool m_bIsShowGameControl = true;

    /// <summary>
    /// Every branch sets the same Application.persistentDataPath, so all file paths below resolve
    /// inside the per-app writable folder.
    /// </summary>
    public CConfig()
    {

        if (Application.platform == RuntimePlatform.Android)
        {
			// Not Application.dataPath + "/StreamingAssets/config": that folder is inside the APK and
			// can't be written, so a phone would keep no setting and no guest account
			m_sPath = Application.persistentDataPath;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            m_sPath = Application.persistentDataPath;
        }
        else
        {
            m_sPath = Application.persistentDataPath;
        }
    }

    public void SetLoginName(string name)
    {
        m_sLoginName = name;
        // An empty name is stored but nothing is loaded or saved, so the account file keeps the
        // previous name.
        if (m_sLoginName.Length == 0)
        {
            return;
        }
        // The read must come first: it may replace mute and music volume, and SaveAccount then
        // copies those user values into the account file.
        ReadUserConfig();
        SaveAccount();
    }

    public string GetLoginName()
    {
        return m_sLoginName;
    }

    public void SetLoginOpenMovie( bool bOpen )
    {
        m_bLoginOpenMovie = bOpen;
        SaveAccount(); 
    }

    public bool IsLoginOpenMovie()
    {
        return m_bLoginOpenMovie;
    }

    public void SetHighLight(bool light)
    {
        m_bHighLight = light;
        SaveUserConfig();
    }

    public bool GetHighLight()
    {
        return m_bHighLight;
    }

    public void SetSoundMute(bool soundMute)
    {
        m_bSoundMute = soundMute;
        // Mute is kept in both files, so both are rewritten; SetSoundVolume writes only the user
        // file because the account file has no sound volume.
        SaveUserConfig();
        if(GameGlobal.g_sound != null)
        {
            GameGlobal.g_sound.SetMute(m_bSoundMute);
        }
        SaveAccount();
    }

    public bool GetSoundMute()
    {
        return m_bSoundMute;
    }

    public void SetSoundVolume(float volume)
    {
        m_fSoundVolume = volume;
        SaveUserConfig();

        if (GameGlobal.g_sound != null)
        {
            GameGlobal.g_sound.SetSoundVolume(m_fSoundVolume);
        }
    }

    public void SetMusicVolume(float volume)
    {
        m_fMusicVolume = volume;
        SaveUserConfig();
        if (GameGlobal.g_sound != null)
        {
            GameGlobal.g_sound.SetMusicVolume(m_fMusicVolume);
        }
        SaveAccount();
    }

    public float GetSoundVolume()
    {
        return m_fSoundVolume;
    }

    public float GetMusicVolume()
    {
        return m_fMusicVolume;
    }

    public bool GetEquipmentContrast()
    {
        return m_bEquipmentContrast;
    }

    public void SetEquipmentContrast(bool Contrast)
    {
        m_bEquipmentContrast = Contrast;
        SaveUserConfig();
    }

    public bool GetOpenEffect()
    {
        return m_bIsOpenEffect;
    }

    public void SetOpenEffect(bool openEffect)
    {
        m_bIsOpenEffect = openEffect;
        SaveUserConfig();
    }

    public bool GetShowMyName()
    {
        return m_bIsShowMyName;
    }

    public void SetShowMyName(bool ShowName)
    {
        m_bIsShowMyName = ShowName;
        SaveUserConfig();

    }

    public bool GetShowOtherName()
    {
        return m_bIsShowOtherName;
    }

    public void SetShowOtherName(bool ShowName)
    {
        m_bIsShowOtherName = ShowName;
        SaveUserConfig();
    }

    public void SetCamera(int camera)
    {
        // The key comes from the current map in g_userData, so this is only valid once a map id is
        // set.
        int sceneId = GameMap.GetSceneID(GameGlobal.g_userData.m_iMapID);
        if (m_CameraList.ContainsKey(sceneId))
        {
            m_CameraList[ sceneId ] = camera;
        }
        else
        {
            m_CameraList.Add(sceneId, camera);
        }
        SaveUserConfig();
    }

    public int GetCamera()
    {
        int sceneId = GameMap.GetSceneID(GameGlobal.g_userData.m_iMapID);
        if (m_CameraList.ContainsKey(sceneId))
        {
            return m_CameraList[sceneId];
        }
        else
        {
            // A scene with no saved entry gets camera value 1.
            return 1;
        }
    }
    public void SetPlayerSum(GameDefine.PLAYER_SUM playerSum)
    {
        // The enum's integer value is stored and later passed to ChangeScreenUnitNumMax by
        // OnSettings.
        m_iPlayerSum = (int)playerSum;
        SaveUserConfig();
    }

    public int GetPlayerSum()
    {
        return m_iPlayerSum;
    }

    /// <summary>
    /// Calling this records the visit: for a map whose scene id is 5, the first call adds 5, saves
    /// and returns true, and every later call returns false, also after a restart on platforms that
    /// save files.
    /// </summary>
    public bool IsFirstInFuben(int mapId)
    {
        int sceneId = GameMap.GetSceneID(mapId);
        foreach (int v in IsFirstInFubenList)
        {
            if (v == sceneId)
            {
                return false;
            }
        }
        IsFirstInFubenList.Add(sceneId);
        SaveUserConfig();
        return true;
    }

    public int GetFubenCarmera(int mapId)
    {
        // Returns 3 for every map; mapId is not read.
        return 3;
    }

    public bool GetIsOpenNewGuide()
    {
        return m_bIsOpenNewGuide;
    }

    public void SetIsOpenNewGuide(bool isOpen)
    {
        m_bIsOpenNewGuide = isOpen;
        SaveUserConfig();
    }

    public bool GetIsShowBeStrong()
    {
        return m_bIsShowBeStrong;
    }

    public void SetIsShowBeStrong(bool b)
    {
        m_bIsShowBeStrong = b;
		SaveUserConfig();
    }
    public bool GetIsShowSkillCDTime()
    {
        return m_bIsShowSkillCDTime;
    }

    public void SetIsShowSkillCDTime(bool b)
    {
        m_bIsShowSkillCDTime = b;
        SaveUserConfig();
    }

    public bool GetIsShowGameControl()
    {
        return m_bIsShowGameControl;
    }
    public void SetIsShowGameControl(bool b)
    {
        m_bIsShowGameControl = b;
        SaveUserConfig();
    }

    public void ReadAccount()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        try
        {
            // A missing file returns here, which leaves the try and also skips OnSettings below.
            if (!File.Exists(m_sPath+"/account.chuan"))
            {
                Debug.Log("startScene read account null");
                return;
            }

            FileStream file = null;
            BinaryReader reader = null;
            file = new FileStream(m_sPath+ "/account.chuan", FileMode.Open, FileAccess.Read);
            reader = new BinaryReader(file);

            // Fields must be read in exactly the order SaveAccount writes them: length-prefixed
            // string, bool, float, bool.
            m_sLoginName = reader.ReadString();
            m_bLoginOpenMovie = reader.ReadBoolean();
            m_fMusicVolume =  reader.ReadSingle();
            m_bSoundMute = reader.ReadBoolean();
            reader.Close();
            file.Close();
            reader = null;
            file = null;
            if (GameGlobal.g_sound != null)
            {
                GameGlobal.g_sound.SetMute(m_bSoundMute);
                GameGlobal.g_sound.SetMusicVolume(m_fMusicVolume);
            }
        }
        catch
        {
              // A short or damaged file throws partway through; fields read before the failure
              // keep their new values and OnSettings still runs.
              Debug.Log("ReadAccount read fail");
        }
        OnSettings();
    }

    public void ReadUserConfig()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        try
        {
            // The file name is built from m_sLoginName, so the login name must be set before
            // calling this.
            if (!File.Exists(m_sPath + "/" + m_sLoginName + "_config.chuan"))
            {
                Debug.Log("startScene read" + m_sLoginName + "_config null");
                return;
            }
            FileStream file = null;
            BinaryReader reader = null;
            file = new FileStream(m_sPath + "/" + m_sLoginName + "_config.chuan", FileMode.Open, FileAccess.Read);
            reader = new BinaryReader(file);

            m_bSoundMute = reader.ReadBoolean();
            m_fSoundVolume = reader.ReadSingle();
            m_fMusicVolume = reader.ReadSingle();
            m_iPlayerSum = reader.ReadInt32();

            int size = reader.ReadInt32();
            // The dictionary and list are cleared before filling, so a second read replaces the
            // values instead of adding to them.
            m_CameraList.Clear();
            for(int i = 0; i<size; i++)
            {
                // C# evaluates arguments left to right, so the first ReadInt32 is the scene id and
                // the second the camera, the order SaveUserConfig writes them; a repeated key
                // throws and lands in the catch.
                m_CameraList.Add(reader.ReadInt32(), reader.ReadInt32());
            }

            size = reader.ReadInt32();
            IsFirstInFubenList.Clear();
            for (int i = 0; i < size; ++i)
            {
                IsFirstInFubenList.Add(reader.ReadInt32());
            }
            // These nine flags must stay in the same order as the writes at the end of
            // SaveUserConfig; adding a setting means appending it to both.
            m_bHighLight = reader.ReadBoolean();
            m_bEquipmentContrast = reader.ReadBoolean();
            m_bIsOpenEffect = reader.ReadBoolean();
            m_bIsShowMyName = reader.ReadBoolean();
            m_bIsShowOtherName = reader.ReadBoolean();
            m_bIsOpenNewGuide = reader.ReadBoolean();
            m_bIsShowBeStrong = reader.ReadBoolean();
            m_bIsShowSkillCDTime = reader.ReadBoolean();
            m_bIsShowGameControl = reader.ReadBoolean();
            reader.Close();
            file.Close();
            reader = null;
            file = null;
            if (GameGlobal.g_sound != null)
            {
                GameGlobal.g_sound.SetMute(m_bSoundMute);
                GameGlobal.g_sound.SetSoundVolume(m_fSoundVolume);
                GameGlobal.g_sound.SetMusicVolume(m_fMusicVolume);
            }
        }
        catch
        {
            // As with ReadAccount, a failure keeps the fields already read and still applies them
            // through OnSettings.
            Debug.Log("ReadUserConfig read fail. username : " + m_sLoginName);
        }
        OnSettings();
       
    }

    void SaveAccount()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return;
        }

        try
        {
            FileStream file = null;
            BinaryWriter writer = null;
            // OpenOrCreate does not shorten an existing file; bytes left past the new content are
            // never read back, because ReadAccount stops after its four fields.
            file = new FileStream(m_sPath + "/account.chuan", FileMode.OpenOrCreate, FileAccess.Write);
            writer = new BinaryWriter(file);

            writer.Write(m_sLoginName);
            writer.Write(m_bLoginOpenMovie);
            writer.Write(m_fMusicVolume);
            writer.Write(m_bSoundMute);
            writer.Close();
            file.Close();
            writer = null;
            file = null;
        }
        catch
        {
            Debug.Log("SaveAccount config save fail. username:" + m_sLoginName);
        }
    }

    void SaveUserConfig()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return;
        }

        try
        {
            FileStream file = null;
            BinaryWriter writer = null;
            // Same path rule as ReadUserConfig: the name is taken from m_sLoginName at the time of
            // the call.
            file = new FileStream(m_sPath + "/" + m_sLoginName + "_config.chuan", FileMode.OpenOrCreate, FileAccess.Write);
            writer = new BinaryWriter(file);
            writer.Write(m_bSoundMute);
            writer.Write(m_fSoundVolume);
            writer.Write(m_fMusicVolume);
            writer.Write(m_iPlayerSum);
            // The count goes before the pairs so the reader knows how many to take; dictionary
            // order does not matter because the reader adds pairs by key.
            writer.Write(m_CameraList.Count);
            foreach(int sceneId in m_CameraList.Keys)
            {
                writer.Write(sceneId);
                writer.Write(m_CameraList[sceneId]);
            }

            writer.Write(IsFirstInFubenList.Count);
            foreach (int v in IsFirstInFubenList)
            {
                writer.Write(v);
            }
            writer.Write(m_bHighLight);
            writer.Write(m_bEquipmentContrast);
            writer.Write(m_bIsOpenEffect);
            writer.Write(m_bIsShowMyName);
            writer.Write(m_bIsShowOtherName);
            writer.Write(m_bIsOpenNewGuide);
            writer.Write(m_bIsShowBeStrong);
            writer.Write(m_bIsShowSkillCDTime);
            writer.Write(m_bIsShowGameControl);


            writer.Close();
            file.Close();
            writer = null;
            file = null;
        }
        catch
        {
            Debug.Log("SaveUserConfig config save fail. username:" + m_sLoginName);
        }
    }

    public void OnSettings()
    {
        CUnitManager.Inst().ChangeScreenUnitNumMax(GetPlayerSum());
        // The bloom effect is switched on when the highlight setting is false, and off when it is
        // true.
        EffectManager.Inst().EnabledBloomEffect(!GetHighLight());
        CUserHeadInfoManager.Inst().UpdateIsShow();
        // The tips window is only shown or closed after the UI manager reports it has finished
        // initialising.
        if (CUIManager.Inst().m_bIsIniFinish)
        {
            if (m_bIsOpenNewGuide)
            {
                CNewFunctionTips.Inst().Show();
            }
            else
            {
                CNewFunctionTips.Inst().Close();
            }
        }


        // The joystick is only updated when the main object and its joystick exist; otherwise the
        // setting just waits in memory.
        if (GameGlobal.g_main != null)
        {
            JoystickC stick = GameGlobal.g_main.GetJoystick();
            if (stick != null)
            {
                stick.SetShow(m_bIsShowGameControl);
            }
        }
    }
}
