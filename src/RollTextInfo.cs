/*
 * Holds a type and text pair for rolling text, compares two instances by both values, and builds
 * the hash from both, so equal pairs match in hashed collections.
 */
using UnityEngine;

public class RollTextInfo : System.IEquatable<RollTextInfo> {


    public int _type;

    public string _content = string.Empty;

    public RollTextInfo(int type, string content)
    {
        _type = type;
        _content = content;
    }


    public bool Equals(RollTextInfo other)
    {
        if(other == null)
        {
            return false;
        } 
        return other._type.Equals(_type) && other._content.Equals(_content);
    }

    public override int GetHashCode()
    {
        string t = _type.GetHashCode() + "_" + _content.GetHashCode();
        return t.GetHashCode();
    }


}
