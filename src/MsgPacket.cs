/*
 * Growable byte packet used both to build outgoing messages and to read incoming ones. The first
 * six bytes are reserved for the header that ClientSocket.SendMsg fills later; writes append after
 * them and reads start after them. Values go through Push and Pop with a one-character type code,
 * and multibyte values are byte-reversed from BitConverter order, which is big-endian on a
 * little-endian host. Strings are a 2-byte length followed by UTF-8 bytes. Reads past the end log
 * a message and return a zero value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public enum AccountType
{
    ANONYMOUS = 0,	//匿名帐号
    REGISTERED = 1,	//注册帐号
    SINA_WEIBO = 2,	//新浪微博帐号
    QQ = 3,		//腾讯QQ帐号
    QQ_WEIBO = 4,	//腾讯微博帐号
    ND91 = 5,		//nd91登入
    TYPE1 = 11,
    TYPE2 = 12,
    TYPE3 = 13,
    TYPE4 = 14,
    TYPE5 = 15,
    TYPE6 = 16,
    TYPE7 = 17,
    TYPE8 = 18,
    TYPE9 = 19,
    TYPE10 = 20,
}

public class MsgPacket
{
    /// <summary>
    /// Size of the reserved header: three ushorts for length, ENCODE and cmd.
    /// </summary>
    private const int _dataPos = 3 * 2;
    /// <summary>
    /// Index of the next byte Pop reads; Reset puts it back at _dataPos.
    /// </summary>
    protected int read_offset;
    protected List<byte> data = new List<byte>();
    /// <summary>
    /// Kept outside data until SendMsg writes it into the header.
    /// </summary>
    public ushort _cmd;

    public MsgPacket()
    {
        // Three zero ushorts reserve the header bytes that UpdateData overwrites later.
        this.WriteUshort(0);
        this.WriteUshort(0);
        this.WriteUshort(0);
        Reset();
    }
    public void Reset()
    {
        this.read_offset = _dataPos;
    }
    public void SetCmd(PUBLIC_AGREEMENT cmd)
    {
        _cmd = (ushort)cmd;
    }
    public void SetCmd(ushort cmd)
    {
        _cmd = cmd;
    }
    public byte[] getBytes()
    {
        return data.ToArray();
    }

    /// <summary>
    /// Reverses b in place, so the caller's array changes, then overwrites len bytes of data from
    /// index. index+len must stay within the current size, or the List indexer throws. SendMsg
    /// calls it with index 0, 2 and 4, each with len 2.
    /// </summary>
    public void UpdateData(byte[] b, int index, int len)
    {
        this.Reverse(b);
        for (int i = 0; i < len; i++)
        {
            this.data[index + i] = b[i];
        }
    }
    /// <summary>
    /// The object is unboxed to the exact type of its code, so Push('H', 5) with a boxed int throws
    /// InvalidCastException; pass (ushort)5 instead. An unknown code writes nothing.
    /// </summary>
    public void Push(char type, object var)
    {
        switch (type)
        {
            case 'b':
                WriteByte((sbyte)var);
                break;
            case 'B':
                WriteUByte((byte)var);
                break;
            case 'h':
                WriteShort((Int16)var);
                break;
            case 'H':
                WriteUshort((UInt16)var);
                break;
            case 'i':
                WriteInt((Int32)var);
                break;
            case 'I':
                WriteUint((UInt32)var);
                break;
            case 'f':
                WriteFloat((float)var);
                break;
            case 'd':
                WriteDouble((double)var);
                break;
            case 's':
                WriteString((string)var);
                break;
            default:

                break;
        }
    }

    /// <summary>
    /// Codes must match, in order, the ones the sender pushed; an unknown code returns null without
    /// moving read_offset.
    /// </summary>
    public object Pop(char type)
    {
        switch (type)
        {
            case 'b':
                return ReadByte();
            case 'B':
                return ReadUByte();
            case 'h':
                return ReadShort();
            case 'H':
                return ReadUShort();
            case 'i':
                return ReadInt();
            case 'I':
                return ReadUInt();
            case 'f':
                return ReadFloat();
            case 'd':
                return ReadDouble();
            case 's':
                return ReadString();
            default:
                return null;
        }
    }

    /// <summary>
    /// Includes the 6 header bytes.
    /// </summary>
    public int GetSize()
    {
        return data.Count();
    }

    /// <summary>
    /// Copies len bytes from b at index and appends them; ClientSocket uses it to add a received
    /// payload after the header.
    /// </summary>
    public void CopyByte(byte[] b, int index, int len)
    {
        byte[] tmp = new byte[len];
        Array.Copy(b, index, tmp, 0, len);
        AddByte(tmp);
    }
    private void AddByte(byte[] b)
    {
        this.data.AddRange(b.ToArray());
    }

    private void WriteUByte(byte val)
    {
        data.Add(val);
    }
    private void WriteByte(sbyte val)
    {
        data.Add((byte)val);
    }
    private void WriteShort(Int16 val)
    {
        var b = System.BitConverter.GetBytes(val);
        Reverse(b);
        AddByte(b);
    }
    private void WriteUshort(UInt16 val)
    {
        var b = System.BitConverter.GetBytes(val);
        Reverse(b);
        AddByte(b);
    }
    private void WriteInt(Int32 val)
    {
        byte[] b = System.BitConverter.GetBytes(val);
        Reverse(b);
        AddByte(b);
    }
    private void WriteUint(UInt32 val)
    {
        byte[] b = System.BitConverter.GetBytes(val);
        Reverse(b);
        AddByte(b);
    }
    private void WriteFloat(float val)
    {
        byte[] b = System.BitConverter.GetBytes(val);
        Reverse(b);
        AddByte(b);
    }

    private void WriteDouble(double val)
    {
        byte[] b = System.BitConverter.GetBytes(val);
        Reverse(b);
        AddByte(b);
    }
    /// <summary>
    /// The prefix is the UTF-8 byte count, not the character count, stored as a signed 16-bit
    /// value; for example, two CJK characters encode to 6 bytes, so the prefix is 6.
    /// </summary>
    private void WriteString(string val)
    {
        byte[] b = System.Text.Encoding.UTF8.GetBytes(val);
        WriteShort((Int16)b.Length);
        AddByte(b);
    }

    public bool ReadBool()
    {
        // Any nonzero byte reads as true.
        return ReadByte() == 0 ? false : true;
    }

    private byte ReadUByte()
    {
        int len = 1;
        // A read that would pass the end logs and returns 0 without moving read_offset.
        if (len + this.read_offset > this.GetSize())
        {
            UnityEngine.Debug.Log("Socket读取超出长度");
            return 0;
        }
        return this.data[this.read_offset++];
    }
    private sbyte ReadByte()
    {
        int len = 1;
        if (len + this.read_offset > this.GetSize())
        {
            UnityEngine.Debug.Log("Socket读取超出长度");
            return 0;
        }
        return (sbyte)this.data[this.read_offset++];
    }
    private Int16 ReadShort()
    {
        int len = 2;
        if (len + this.read_offset > this.GetSize())
        {
            UnityEngine.Debug.Log("Socket读取超出长度");
            return 0;
        }
        // Copies the 2 bytes, reverses them back to BitConverter order, then advances.
        List<byte> tmpList = this.data.GetRange(this.read_offset, len);
        Byte[] tmp = tmpList.ToArray();
        this.Reverse(tmp);
        this.read_offset += len;
        return BitConverter.ToInt16(tmp, 0);
    }
    private UInt16 ReadUShort()
    {
        int len = 2;
        if (len + this.read_offset > this.GetSize())
        {
            UnityEngine.Debug.Log("Socket读取超出长度");
            return 0;
        }
        List<byte> tmpList = this.data.GetRange(this.read_offset, len);
        Byte[] tmp = tmpList.ToArray();
        this.Reverse(tmp);
        this.read_offset += len;
        return BitConverter.ToUInt16(tmp, 0);
    }

    private Int32 ReadInt()
    {
        int len = 4;
        if (len + this.read_offset > this.GetSize())
        {
            UnityEngine.Debug.Log("Socket读取超出长度");
            return 0;
        }
        List<byte> tmpList = this.data.GetRange(this.read_offset, len);
        Byte[] tmp = tmpList.ToArray();
        this.Reverse(tmp);
        this.read_offset += len;
        return BitConverter.ToInt32(tmp, 0);
    }
    private UInt32 ReadUInt()
    {
        int len = 4;
        if (len + this.read_offset > this.GetSize())
        {
            UnityEngine.Debug.Log("Socket读取超出长度");
            return 0;
        }
        List<byte> tmpList = this.data.GetRange(this.read_offset, len);
        Byte[] tmp = tmpList.ToArray();
        this.Reverse(tmp);
        this.read_offset += len;
        return BitConverter.ToUInt32(tmp, 0);
    }
    private float ReadFloat()
    {
        int len = 4;
        if (len + this.read_offset > this.GetSize())
        {
            UnityEngine.Debug.Log("Socket读取超出长度");
            return 0.0f;
        }
        List<byte> tmpList = this.data.GetRange(this.read_offset, len);
        Byte[] tmp = tmpList.ToArray();
        this.Reverse(tmp);
        this.read_offset += len;
        return BitConverter.ToSingle(tmp, 0);
    }
    private double ReadDouble()
    {
        int len = 8;
        if (len + this.read_offset > this.GetSize())
        {
            UnityEngine.Debug.Log("Socket读取超出长度");
            return 0.0;
        }
        List<byte> tmpList = this.data.GetRange(this.read_offset, len);
        Byte[] tmp = tmpList.ToArray();
        this.Reverse(tmp);
        this.read_offset += len;
        return BitConverter.ToDouble(tmp, 0);
    }

    private string ReadString()
    {
        // The length prefix is used up even when the string bytes are missing; in that case an
        // empty string is returned.
        int len = this.ReadShort();
        if (len + this.read_offset > this.GetSize())
        {
            UnityEngine.Debug.Log("Socket读取超出长度");
            return string.Empty;
        }
        List<byte> tmpList = this.data.GetRange(this.read_offset, len);
        Byte[] tmp = tmpList.ToArray();
        this.read_offset += len;
        return Encoding.UTF8.GetString(tmp, 0, len);
    }
    private void Reverse(Byte[] b)
    {
        // Reverses in place; no copy is made.
        Array.Reverse(b, 0, b.Length);
    }
}
