/*
 * Keeps two name-to-version tables, one for resources and one for data files, and moves them
 * through a binary file at a settable path or through a byte array in the same layout. ReadVersion
 * and ReadVersionBytes parse that layout, WriteVersion produces it, and Clear resets the tables
 * before a file read. Two more tables, created on first use, mark names copied to the persistent
 * path and names awaiting an update; neither is cleared or saved. SetDataVersion seeds data-file
 * entries, and the static IsDownloadFile sorts bundle files by folder and id.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

//资源编号表
public class CPerfabVersion
{
    public const string _versionName = "dataversion.chuan";
    public const string _filePath = "/" + _versionName;
    /// <summary>
    /// WriteVersion stores this constant in place of _justVersion, so a saved file read back yields
    /// this value in _justVersion.
    /// </summary>
    public const int _perfabVersion = 20160712; //用于老版本补丁通知兼容

    public int _justVersion;
    Hashtable _versions;
    /// <summary>
    /// Null until the first SetInPersistentDataPath; each value is a marker 1 and only the keys
    /// matter.
    /// </summary>
    Hashtable _resInPersistentDataPath;    
    /// <summary>
    /// Null until the first SetToUpdate; maps a name to the first version given for it.
    /// </summary>
    Hashtable _resToUpdate;
	
	Hashtable _dataVersions;

    private string _localPath = string.Empty;
    public CPerfabVersion()
    {        
        // _filePath starts with a slash, so the default file sits directly inside the streaming
        // assets folder.
        _localPath = Application.streamingAssetsPath + _filePath;
        _versions = new Hashtable();
	    _dataVersions = new Hashtable();
    }

    /// <summary>
    /// Resets both version tables and _justVersion but leaves the persistent-path and update tables
    /// untouched.
    /// </summary>
    public void Clear()
    {
        _versions = new Hashtable();
		_dataVersions = new Hashtable();
        _justVersion = 0;
    }

    /// <summary>
    /// Returns the live table, so a caller's edits change what WriteVersion saves.
    /// </summary>
    public Hashtable GetVersions()
    {
        return _versions;
    }

    /// <summary>
    /// _justVersion does not count; a read file whose two counts are both zero is empty.
    /// </summary>
    public bool IsEmpty()
    {
        return _versions.Count == 0 && _dataVersions.Count == 0;
    }

    public void SetVersion(string name, int version)
    {
        if(_versions.ContainsKey(name))
        {
            _versions[name] = version;
        }
        else
        {
            _versions.Add(name, version);
        }
    }

    /// <summary>
    /// Expects a folder without a trailing slash, since the file name is appended with its own
    /// leading slash.
    /// </summary>
    public void SetPath(string path)
    {
        _localPath = path + _filePath;
    }

    public string GetPath()
    {
        return _localPath;
    }

    public void ReadVersion()
    {
        // Clearing first means a missing file leaves both tables empty and _justVersion at 0.
        Clear();

        if (!File.Exists(_localPath))
        {
            return;
        }
        
        // A read error, such as a truncated file making ReadInt32 throw at end of stream, lands in
        // the catch, which clears again so no half-read table remains.
        try
        {
            FileStream fs = null;
            BinaryReader binReader = null;

            fs = new FileStream(_localPath, FileMode.Open, FileAccess.Read);
            binReader = new BinaryReader(fs);

            int readCount;

            readCount = binReader.ReadInt32();
            for (int i = 0; i < readCount; i++)
            {
                // Each entry is a ushort byte length, that many UTF-8 bytes of name, then an int32
                // version.
                ushort count = binReader.ReadUInt16();
                byte[] fileBytes = binReader.ReadBytes(count);
                string strName = System.Text.Encoding.UTF8.GetString(fileBytes, 0, fileBytes.Length);

                int iVersion = binReader.ReadInt32();

                // On a repeated name the first version read is kept and the later one is skipped
                // after logging.
                if (_versions.ContainsKey(strName))
                {
                    Debug.Log("CPerfabVersion ReadVersion " + strName + " exist!");
                    continue;
                }
                _versions.Add(strName, iVersion);
            }

            // This int sits between the two tables; it is not compared with _perfabVersion here.
            _justVersion = binReader.ReadInt32();

            // The data-file table follows with the same entry layout and the same first-wins rule
            // on duplicates.
            readCount = binReader.ReadInt32();
            for (int i = 0; i < readCount; i++)
            {
                ushort count = binReader.ReadUInt16();
                byte[] fileBytes = binReader.ReadBytes(count);
                string strName = System.Text.Encoding.UTF8.GetString(fileBytes, 0, fileBytes.Length);

                int iVersion = binReader.ReadInt32();

                if (_dataVersions.ContainsKey(strName))
                {
                    Debug.Log("CPerfabVersion Read_dataVersions " + strName + " exist!");
                    continue;
                }
                _dataVersions.Add(strName, iVersion);
            }

            binReader.Close();
            fs.Close();

            binReader = null;
            fs = null;
        }
        catch (System.Exception e)
        {            
            Clear();          
            Debug.Log("CPerfabVersion ReadVersion Error: " + e.Message);            
        }
    }

    public void WriteVersion()
    {
        FileStream fs = null;
        BinaryWriter binWriter = null;
        try
        {
            // FileMode.Create truncates any existing file, then the layout ReadVersion expects is
            // written: resource count and entries, the int32 marker, data count and entries. Entry
            // order follows Hashtable enumeration, so it can differ from insertion order.
            fs = new FileStream(_localPath, FileMode.Create, FileAccess.Write);
            binWriter = new BinaryWriter(fs);

            binWriter.Write(_versions.Count);
            foreach (string key in _versions.Keys)
            {
                byte[] fileBytes = System.Text.Encoding.UTF8.GetBytes(key);
                // The prefix is the UTF-8 byte count, not the character count, so names with
                // multibyte characters read back whole.
                binWriter.Write((ushort)fileBytes.Length);
                binWriter.Write(fileBytes);
                int va = (int)_versions[key];
                binWriter.Write(va);
            }

            // The constant, not _justVersion, fills the slot between the two tables.
            binWriter.Write(_perfabVersion);

            binWriter.Write(_dataVersions.Count);
            foreach (string key in _dataVersions.Keys)
            {
                byte[] fileBytes = System.Text.Encoding.UTF8.GetBytes(key);
                binWriter.Write((ushort)fileBytes.Length);
                binWriter.Write(fileBytes);
                int va = (int)_dataVersions[key];
                binWriter.Write(va);
            }

            binWriter.Close();
            fs.Close();

            binWriter = null;
            fs = null;
        }
        catch (System.Exception e)
        {
            Debug.Log("CPerfabVersion WriteVersion Error: " + e.Message);
        }
    }

    /// <summary>
    /// Parses the file layout from memory with a running index: for one entry named "a" with
    /// version 5, the count is at 0, the length at 4, the name byte at 6, the version at 7 and
    /// _justVersion at 11. Unlike ReadVersion it does not clear first, so names already present
    /// keep their old version, and short data makes BitConverter throw with nothing here catching
    /// it.
    /// </summary>
    public void ReadVersionBytes(byte[] data)
    {
        int index = 0;
        int count = BitConverter.ToInt32(data, index);
        index += 4;

        for (int i = 0; i < count; i++)
        {
            ushort fileCount = BitConverter.ToUInt16(data, index);
            index += 2;
            // GetString takes exactly fileCount bytes from index, matching the ushort prefix
            // WriteVersion writes.
            string strName = System.Text.Encoding.UTF8.GetString(data, index, fileCount);
            index += fileCount;

            int iVersion = BitConverter.ToInt32(data, index);
            index += 4;

            if (_versions.ContainsKey(strName))
            {
                Debug.Log("CPerfabVersion ReadVersionBytes1 " + strName + " exist!");
                continue;
            }
            _versions.Add(strName, iVersion);
        }

        _justVersion = BitConverter.ToInt32(data, index);
        index += 4;

        count = BitConverter.ToInt32(data, index);
        index += 4;
        for (int a = 0; a < count; a++)
        {
            ushort fileCount = BitConverter.ToUInt16(data, index);
            index += 2;
            string strName = System.Text.Encoding.UTF8.GetString(data, index, fileCount);
            index += fileCount;

            int iVersion = BitConverter.ToInt32(data, index);
            index += 4;

            if (_dataVersions.ContainsKey(strName))
            {
                Debug.Log("CPerfabVersion ReadVersionBytes2 " + strName + " exist!");
                continue;
            }
            _dataVersions.Add(strName, iVersion);
        }
    }

    //资源已经从StreamingAssetPath拷贝到PersistentDataPath了
    public void SetInPersistentDataPath(string name)
    {
        // Created on first use; adding a name already present is ignored.
        if (_resInPersistentDataPath == null)
        {
            _resInPersistentDataPath = new Hashtable();
        }

        if(!_resInPersistentDataPath.ContainsKey(name))
        {
            _resInPersistentDataPath.Add(name, 1);
        }
    }
    public bool IsInPersistentDataPath(string name)
    {
        if (_resInPersistentDataPath == null)
        {
            return false;
        }
        return _resInPersistentDataPath.ContainsKey(name);
    }
    /// <summary>
    /// Removing an absent name, or calling before any name was set, does nothing.
    /// </summary>
    public void DelToPersistentDataPath(string name)
    {
        if (_resInPersistentDataPath == null)
        {
            return;
        }
        _resInPersistentDataPath.Remove(name);
    }



    //用于StreamingAssetPath与PersistentDataPath资源版本不一致时的消息通知
    public void SetToUpdate(string name, int version)
    {
        // Created on first use; a second call for the same name keeps the first version.
        if (_resToUpdate == null)
        {
            _resToUpdate = new Hashtable();
        }

        if (!_resToUpdate.ContainsKey(name))
        {
            _resToUpdate.Add(name, version);
        }
    }
    public bool IsToUpdate(string name)
    {
        if (_resToUpdate == null)
        {
            return false;
        }
        return _resToUpdate.ContainsKey(name);
    }
    public void DelToUpdate(string name)
    {
        if (_resToUpdate == null)
        {
            return;
        }
        _resToUpdate.Remove(name);
    }
    /// <summary>
    /// Returns 0 both for an absent name and before any SetToUpdate, so a stored 0 looks the same
    /// as none.
    /// </summary>
    public int GetToUpdateVersion(string name)
    {
        if (_resToUpdate == null)
        {
            return 0;
        }
        if(_resToUpdate.ContainsKey(name))
        {
            return (int)_resToUpdate[name];
        }
        return 0;
    }
    //////////////////////////////////////////////////////////////////////////	

	//data
	public Hashtable GetDataVersion()
	{
		return _dataVersions;
	}

	public void SetDataVersion()
    {
        // mapdata.chuan is only added when absent, so an existing version survives, while every
        // call below overwrites its three entries with 100.
        string strBin = ".chuan";
        if (!_dataVersions.ContainsKey("mapdata" + strBin))
        {
            _dataVersions.Add("mapdata" + strBin, 100);
        }		

        SetDataVersion_Langue("systemtext", 100);
        SetDataVersion_Langue("gametext", 100);
        SetDataVersion_Langue("clothes", 100);
        SetDataVersion_Langue("weaponshape", 100);
        SetDataVersion_Langue("skill", 100);
        SetDataVersion_Langue("npc", 100);
        SetDataVersion_Langue("task", 100);
        SetDataVersion_Langue("item", 100);
		SetDataVersion_Langue("config_weaponlvl", 100);
		SetDataVersion_Langue("fubeninf", 100);
		SetDataVersion_Langue("mapdeliver", 100);
		SetDataVersion_Langue("packageaward", 100); 
		SetDataVersion_Langue("attributegrow", 100);
		SetDataVersion_Langue("fightpowergrow", 100); 
		SetDataVersion_Langue("dna_level", 100); 
		SetDataVersion_Langue("machinelv", 100); 
		SetDataVersion_Langue("fightpowergrowrecast", 100);
		SetDataVersion_Langue("fightpowergrowlvl",100); 
		SetDataVersion_Langue("formula", 100); 
		SetDataVersion_Langue("building", 100); 
        SetDataVersion_Langue("tower", 100); 
        SetDataVersion_Langue("achievement", 100); 
        SetDataVersion_Langue("monstermode", 100); 
        SetDataVersion_Langue("resolve", 100);
		SetDataVersion_Langue("weaponadvance", 100); 
		SetDataVersion_Langue("actionduplicate", 100); 
		SetDataVersion_Langue("treasure", 100);	
		SetDataVersion_Langue("fightpowergrowskill", 100); 
		SetDataVersion_Langue("boxer_monster", 100); 
		SetDataVersion_Langue("everyday_task", 100); 
        SetDataVersion_Langue("dropdata", 100); 
        SetDataVersion_Langue("guildgift", 100); 
        SetDataVersion_Langue("config_guild_level", 100);
        SetDataVersion_Langue("publicfubeninf", 100);
        SetDataVersion_Langue("gamereward", 100);
        SetDataVersion_Langue("rankingdata", 100);
        SetDataVersion_Langue("shiji", 100);
        SetDataVersion_Langue("shijisub", 100);
        
    }

    private void SetDataVersion_Langue(string name, int verson)
    {
        string strBin = ".chuan";
        // Enum ToString gives the member name, lowered here, so "skill" yields keys skill.chuan,
        // skill_english.chuan and skill_korean.chuan, each set to verson whether new or already
        // present.
        string strToEN = "_" + GameDefine.ELANGUE_TYPE.ENGLISH.ToString().ToLower() + strBin;
        string strToKO = "_" + GameDefine.ELANGUE_TYPE.KOREAN.ToString().ToLower() + strBin;

        string fileName = name + strBin;
        if (!_dataVersions.ContainsKey(fileName))
        {
            _dataVersions.Add(fileName, verson);
        }
        else
        {
            _dataVersions[fileName] = verson;
        }

        fileName = name + strToEN;
        if (!_dataVersions.ContainsKey(fileName))
        {
            _dataVersions.Add(fileName, verson);
        }
        else
        {
            _dataVersions[fileName] = verson;
        }

        fileName = name + strToKO;
        if (!_dataVersions.ContainsKey(fileName))
        {
            _dataVersions.Add(fileName, verson);
        }
        else
        {
            _dataVersions[fileName] = verson;
        }

        return;
    }

	/// <summary>
	/// Adds or overwrites one data-file entry by its full name, unlike SetDataVersion_Langue, which
	/// writes three language variants.
	/// </summary>
	public void SetTheDataVersion(string name, int version)
    {
        if (!_dataVersions.ContainsKey(name))
        {
            _dataVersions.Add(name, version);
        }
        else
        {
            _dataVersions[name] = version;
        }
    }
	
	//////////////////////////////////////////////////////////////////////////
	//小版本下载区分
	public static bool IsDownloadFile(string szFolder, string fileName)
	{
	
		{
			// Sound files qualify when the bundle id lies from 1 to 138; model files when the id
			// is below 100 or exactly 101 or 103, so 100 and 102 do not; every sky file qualifies;
			// any other folder qualifies only for the short names modelshow and model_shadow.
			if (szFolder == "sound")
			{
				//背景音乐
				int iBGm = GameRes.GetAssetBunldesNameID(GameRes.GetAssetBunldesName(fileName));
				if (iBGm > 0 && iBGm < 139)
				{
					return true;
				}
			}
            else if(szFolder == "model")
            {
                //模型
                int iBGm = GameRes.GetAssetBunldesNameID(GameRes.GetAssetBunldesName(fileName));
                if (iBGm < 100)
                {
                    return true;
                }

                if (iBGm == 101 || iBGm == 103)
                {
                    return true;
                }
            }
            else if(szFolder == "sky")
            {
                return true;
            }
            else
            {
                string szShortName = GameRes.GetAssetBunldesName(fileName);
                if (szShortName == "modelshow")
                {
                    return true;
                }
                if (szShortName == "model_shadow")
                {
                    return true;
                }
            }
		}

		return false;
	}
    //////////////////////////////////////////////////////////////////////////	
}
