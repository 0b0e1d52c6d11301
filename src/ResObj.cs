using UnityEngine;

/// <summary>
/// One resource loaded by GameRes. Data and text keep what the WWW read; every other type keeps
/// its asset bundle, whose asset named like the resource is the object. GameRes disposes the WWW
/// right after Init, so nothing here may keep the WWW itself.
/// </summary>
public class ResObj
{
    public string _name = string.Empty;
    public bool _bLocked = false;       // 锁定的资源不被 ClearUnLockRes 清掉

    int _iType;
    byte[] _bytes;
    string _text;
    AssetBundle _bundle;
    Object _obj;

    public bool Init(int iType, WWW www, string name)
    {
        _iType = iType;
        _name = name;
        if (iType == GameRes.ResType_Data)
        {
            _bytes = www.bytes;
            return _bytes != null;
        }
        if (iType == GameRes.ResType_Txt)
        {
            _text = www.text;
            return _text != null;
        }
        _bundle = www.assetBundle;
        return _bundle != null;
    }

    public byte[] GetBytes()
    {
        return _bytes;
    }

    public string GetText()
    {
        return _text;
    }

    public Object GetObject()
    {
        // A scene bundle holds no asset; it only makes its scene loadable.
        if (_obj == null && _bundle != null && _iType != GameRes.ResType_Scene)
        {
            _obj = _bundle.LoadAsset(_name);
        }
        return _obj;
    }

    public void Destroy()
    {
        // Unload(false) keeps the clones that were made from the bundle's assets.
        if (_bundle != null)
        {
            _bundle.Unload(false);
            _bundle = null;
        }
        _obj = null;
        _bytes = null;
        _text = null;
    }
}
